using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SuperMadoPaf;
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
        public static float Frame = 1 / 60f;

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

        public GameScreen Screen
        {
            get { return (GameScreen)typeof(ScreenManager).GetField("currentScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScreenManager.Instance); }
        }

        public bool ExitRequested
        {
            get { return (bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
        }

        /// <summary>
        /// One frame of the given length with these keys held.
        /// </summary>
        public void Step(float seconds, params Keys[] held)
        {
            var keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
            var time = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
            Update(time);
            Draw(time);
        }

        /// <summary>
        /// Frames of 1/60 s for the given time with these keys held.
        /// </summary>
        public void Hold(float seconds, params Keys[] held)
        {
            for (float t = 0; t < seconds; t += Frame)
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
    }
}
