using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperMadoPaf.GostyEngine.Managers;
using SuperMadoPaf.GostyEngine.Screens;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SuperMadoPaf.Tests
{
    /// <summary>
    /// The real game, stepped frame by frame through MyGame1's own Update and Draw, with the keys
    /// given to MonoGame's keyboard state.
    /// </summary>
    public class TestGame : MyGame1
    {
        /// <summary>
        /// MonoGame's own frame at 60 fps.
        /// </summary>
        public static readonly TimeSpan Frame = TimeSpan.FromTicks(166667);

        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// MonoGame and its OpenGL context belong to the thread that made them, so every game of the
        /// tests is made and played on one thread.
        /// </summary>
        static TestGame()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Starts a new game (its info screen loaded and one frame run) and plays the test on it.
        /// </summary>
        public static void Play(Action<TestGame> test)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        using (var game = new TestGame())
                        {
                            game.RunOneFrame();
                            test(game);
                        }
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>
        /// A private field of the game's own classes, read as the tests see it.
        /// </summary>
        public static T Field<T>(object owner, string name, Type type = null)
        {
            return (T)(type ?? owner.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public GameScreen Screen
        {
            get { return Field<GameScreen>(ScreenManager.Instance, "currentScreen"); }
        }

        public bool ExitRequested
        {
            get { return Field<bool>(this, "_shouldExit", typeof(Game)); }
        }

        public Color[] BackBuffer()
        {
            var pixels = new Color[640 * 480];
            GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        /// <summary>
        /// One frame of the given length with these keys held.
        /// </summary>
        public void Step(TimeSpan elapsed, params Keys[] held)
        {
            var keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
            var time = new GameTime(TimeSpan.Zero, elapsed);
            Update(time);
            Draw(time);
        }

        /// <summary>
        /// Frames of 1/60 s for the given time with these keys held.
        /// </summary>
        public void Hold(float seconds, params Keys[] held)
        {
            for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            {
                Step(Frame, held);
            }
        }

        /// <summary>
        /// A key pressed for one frame and let go.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            Step(Frame, keys);
            Step(Frame);
        }

        /// <summary>
        /// X on the info screen, then X on the title screen.
        /// </summary>
        public void StartRound()
        {
            Press(Keys.X);
            Press(Keys.X);
        }
    }
}
