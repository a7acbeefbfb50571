/*
 * Checks the rules the game's jobs rest on, one unit at a time. These are the timer's countdown,
 * each bubble size's score and split, where text lands for each alignment, and how a sprite
 * animation cuts its sheet and steps through it. Where an Update needs only elapsed time, a bare
 * RenderContext from Elapsed is enough. Drawing and loaded content go through TestGame.Play.
 */
using System;
using System.Linq;
using GostyCode.MonoGame.Animation2D;
using GostyCode.MonoGame.Entities2D;
using GostyCode.MonoGame.Runtime;
using GostyCode.MonoGame.TextSystem2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Utils;
using Xunit;

namespace SuperMadoPaf.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private static RenderContext Elapsed(double seconds)
        {
            // Only GameTime is set, with zero total time and the given elapsed time. Update code
            // reads ElapsedGameTime, and SpriteBatch stays null, so this context is for Update
            // only.
            return new RenderContext { GameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)) };
        }

        [Fact]
        public void GameTimerCountsDownPausesAndResets()
        {
            var timer = new GameTimer(1);
            // 1 s minus 0.6 s leaves 0.4 s. The update made while paused takes nothing away, which
            // is why 0.4 is compared to three decimals.
            timer.Update(Elapsed(0.6));
            timer.Pause();
            timer.Update(Elapsed(0.6));
            Assert.Equal(0.4, timer.ActualTime.TotalSeconds, 3);

            timer.Resume();
            timer.Update(Elapsed(0.6));
            Assert.False(timer.TimeOver);
            timer.Update(Elapsed(0.6));
            Assert.True(timer.TimeOver);

            // Reset puts the full second back and leaves the timer stopped and not over.
            timer.Reset();
            Assert.False(timer.TimeOver);
            Assert.True(timer.TimeStopped);
            Assert.Equal(1, timer.ActualTime.TotalSeconds);
        }

        [Fact]
        public void EachBubbleSizeScoresAndSplitsIntoTheNextAndTheSmallestVanish()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                var bubbles = GameVariables.burbujaMgr.EnEstadoActivo;
                int[] points = { 100, 150, 200, 250 };
                int[] children = { 75, 50, 25 };
                for (int size = 0; size < 4; size++)
                {
                    bubbles.Clear();
                    // Each pass starts from a single new bubble of the given size index, made
                    // active by one step.
                    GameVariables.burbujaMgr.CreaBurbuja(1, new Vector2(500, 100), GameVariables.datosBurbuja[size]);
                    game.Step(TestGame.Frame);
                    int before = GameVariables.puntos;

                    // Testing the bubble's own CollisionBox makes a hit certain. Index 3 has no
                    // entry in children, so the smallest bubble leaves nothing behind.
                    Assert.True(GameVariables.burbujaMgr.CompruebaColisionConCadena(bubbles[0].CollisionBox));
                    Assert.Equal(before + points[size], GameVariables.puntos);
                    Assert.Equal(size < 3 ? new[] { children[size], children[size] } : new int[0], bubbles.Select(b => b.DataBurbuja.Tamanyo));
                }
            });
        }

        [Fact]
        public void TextIsPlacedByItsAlignmentPoint()
        {
            TestGame.Play(game =>
            {
                var font = game.Content.Load<SpriteFont>("Font/NormalFont");
                var context = new RenderContext { SpriteBatch = new SpriteBatch(game.GraphicsDevice) };
                var at = new Vector2(320, 240);
                foreach (WriteSpriteFont.TextAlignment alignment in Enum.GetValues(typeof(WriteSpriteFont.TextAlignment)))
                {
                    game.GraphicsDevice.Clear(Color.Black);
                    context.SpriteBatch.Begin();
                    // WriteText picks the origin by alignment: Center uses size / 2, Bottom (width
                    // / 2, height), BottomLeft (0, height) and BottomRight the whole size. TopLeft
                    // has no case and keeps Vector2.Zero.
                    new WriteSpriteFont(font, at, alignment, "Paf Paf").Draw(context);
                    context.SpriteBatch.End();

                    // The lit pixels' box, inside the text's measured box by a few pixels.
                    Color[] pixels = game.BackBuffer();
                    // Only the white text has R above 128 on the black background. The bounds of
                    // those pixels give the ink's box, which sits a few pixels inside the measured
                    // box, hence the ranges.
                    var lit = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].R > 128).ToArray();
                    int left = lit.Min(i => i % 640), right = lit.Max(i => i % 640);
                    int top = lit.Min(i => i / 640), bottom = lit.Max(i => i / 640);
                    switch (alignment)
                    {
                        case WriteSpriteFont.TextAlignment.Center:
                            Assert.InRange((left + right) / 2, 318, 322);
                            Assert.InRange((top + bottom) / 2, 234, 242);
                            break;
                        case WriteSpriteFont.TextAlignment.TopLeft:
                            Assert.InRange(left, 320, 323);
                            Assert.InRange(top, 240, 246);
                            break;
                        case WriteSpriteFont.TextAlignment.Bottom:
                            Assert.InRange((left + right) / 2, 318, 322);
                            Assert.InRange(bottom, 232, 239);
                            break;
                        case WriteSpriteFont.TextAlignment.BottomLeft:
                            Assert.InRange(left, 320, 323);
                            Assert.InRange(bottom, 232, 239);
                            break;
                        case WriteSpriteFont.TextAlignment.BottomRight:
                            Assert.InRange(right, 316, 319);
                            Assert.InRange(bottom, 232, 239);
                            break;
                    }
                }
            });
        }

        [Fact]
        public void AnimationCutsTheSheetIntoAGridAndLoopsOrStops()
        {
            TestGame.Play(game =>
            {
                // The chain sheet: 3 columns by 2 rows of 8x16 links.
                var sheet = game.Content.Load<Texture2D>("Sprite/cadena_ninja");
                var hook = new SpriteAnimation(sheet, 3, 2, new[] { 0, 2, 4 }) { DurationAnim = 8 };
                // Each cell is 8x16, and a frame n lands at (n % 3 * 8, n / 3 * 16). So 2 gives
                // (16, 0) and 4 gives (1 * 8, 1 * 16) = (8, 16).
                Assert.Equal(new[] { new Rectangle(0, 0, 8, 16), new Rectangle(16, 0, 8, 16), new Rectangle(8, 16, 8, 16) }, hook.Frames);

                var sprite = new AnimatedGameSprite(sheet) { CurrentAnimation = hook };
                sprite.PlayAnimation(true);
                // DurationAnim 8 gives a frame duration of 1/8 s. Each update then moves one
                // frame, so three updates go 0, 1, 2 and wrap back to 0.
                for (int i = 0; i < 3; i++)
                {
                    sprite.Update(Elapsed(1 / 8.0));
                }
                Assert.Equal(hook.Frames[0], sprite.DrawRect);

                // Played once from frame 0, the animation steps to 1 and then 2. The third step
                // passes the end, so it holds at frame 2 and stops, and the last two updates
                // return early.
                sprite.PlayAnimation(false);
                for (int i = 0; i < 5; i++)
                {
                    sprite.Update(Elapsed(1 / 8.0));
                }
                Assert.Equal(hook.Frames[2], sprite.DrawRect);
            });
        }
    }
}
