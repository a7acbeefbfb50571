/*
 * Plays the game through the TestGame helper and checks each user-visible job through its effects:
 * the active screen, the window, the back buffer's pixels and the shared counters in
 * GameVariables. Every test opens a fresh game with TestGame.Play and drives it only through timed
 * steps and keys. Screen changes are checked after at least one further Update, because
 * ScreenManager.AddScreen only queues the next screen and swaps it in at the end of
 * ScreenManager.Update.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperMadoPaf.GostyEngine.Characters;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Managers;
using SuperMadoPaf.GostyEngine.Screens;
using Xunit;

namespace SuperMadoPaf.Tests
{
    /// <summary>
    /// The game's jobs, played through MyGame1 as a user plays them.
    /// </summary>
    public class GameTests
    {
        [Fact]
        public void StartsInA640x480WindowOnTheInfoScreen()
        {
            TestGame.Play(game =>
            {
                Assert.Equal("Super Mado Paf!!", game.Window.Title);
                Assert.Equal(640, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(480, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.IsType<SplashScreen>(game.Screen);
            });
        }

        [Fact]
        public void InfoScreenGivesWayToTheTitleAfterEightSecondsOrOnX()
        {
            // The info screen must still be there at 7.9 s and gone at 8.1 s (7.9 + 0.2), so the
            // switch falls inside that last 0.2 s.
            TestGame.Play(game =>
            {
                game.Hold(7.9f);
                Assert.IsType<SplashScreen>(game.Screen);
                game.Hold(0.2f);
                Assert.IsType<TitleScreen>(game.Screen);
            });
            // X switches the info screen to the title. Because X stays down,
            // InputSystem.KeyWasPressed finds it down in the previous frame too, so it returns
            // false and no round starts.
            TestGame.Play(game =>
            {
                // X held on: the title screen only starts a round on a new press.
                game.Hold(0.5f, Keys.X);
                Assert.IsType<TitleScreen>(game.Screen);
            });
        }

        [Fact]
        public void TitleStartsARoundOnXAndQuitsOnEscape()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                Assert.IsType<PanicGameScreen>(game.Screen);
                // Escape goes back one level: from a round to the title. A second Escape on the
                // title asks the game to exit.
                game.Press(Keys.Escape);
                Assert.IsType<TitleScreen>(game.Screen);
                Assert.False(game.ExitRequested);
                game.Press(Keys.Escape);
                Assert.True(game.ExitRequested);
            });
        }

        [Fact]
        public void RoundDrawsTheMapAndScoresAndPlaysTheTheme()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                int points = GameVariables.puntos;
                game.Hold(0.5f, Keys.W);
                // Half a second of holding W must add exactly 30 points.
                Assert.Equal(points + 30, GameVariables.puntos);

                // The buffer is read row by row, 640 pixels to a row, so the pixel at (x, y) is
                // index y * 640 + x. For example, 379 * 640 + 600 is (600, 379), the last sky row
                // above the floor.
                Color[] pixels = game.BackBuffer();
                var floor = new Color(64, 48, 96);
                // The map's floor row covers y = 380 to 399 from side to side.
                Assert.Equal(Color.CornflowerBlue, pixels[379 * 640 + 600]);
                Assert.Equal(floor, pixels[380 * 640 + 600]);
                Assert.Equal(floor, pixels[399 * 640 + 5]);
                Assert.Equal(Color.CornflowerBlue, pixels[400 * 640 + 600]);
                // Score and record at the bottom left, lives at the bottom right, in white.
                Assert.Contains(Color.White, pixels.Skip(405 * 640).Where((pixel, i) => i % 640 < 200));
                Assert.Contains(Color.White, pixels.Skip(405 * 640).Where((pixel, i) => i % 640 > 540));
            });
        }

        [Fact]
        public void PlayerWalksAnimatedAndFlippedAndStaysInside()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                var player = TestGame.Field<MadotsukiShooter>(game.Screen, "player");
                float start = player.Sprite.Position.X;
                var frames = new System.Collections.Generic.HashSet<int>();
                // At 2 px a step, 30 steps with Right move the player 60 px. Each DrawRect Y is
                // one 32 px row of the sheet, so Y = 0, 32 and 64 stand for rows 0, 1 and 2.
                for (int i = 0; i < 30; i++)
                {
                    game.Step(TestGame.Frame, Keys.Right);
                    frames.Add(player.Sprite.DrawRect.Value.Y);
                }
                Assert.Equal(start + 60, player.Sprite.Position.X);
                Assert.Equal(SpriteEffects.FlipHorizontally, player.Sprite.Effect);
                // The walk plays rows 0, 1, 0, 2 of the 1x4 sheet; standing shows row 3.
                Assert.Equal(new[] { 0, 32, 64 }, frames.OrderBy(y => y));

                // Four seconds of Left is more than enough to reach the left edge, where the
                // player stops at X = 10. Facing left draws the sheet unflipped.
                game.Hold(4f, Keys.Left);
                Assert.Equal(10, player.Sprite.Position.X);
                Assert.Equal(SpriteEffects.None, player.Sprite.Effect);
                // With no key held, the standing frame shows: row 3, which is Y = 3 * 32 = 96.
                game.Hold(0.1f);
                Assert.Equal(96, player.Sprite.DrawRect.Value.Y);
            });
        }

        [Fact]
        public void AtMostTwoChainsAndALeavingChainFreesItsShot()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                // Three presses fire only two chains, and disparosLlevados counts the two chains
                // in flight.
                game.Press(Keys.X);
                game.Press(Keys.X);
                game.Press(Keys.X);
                Assert.Equal(2, GameVariables.cadenaMgr.EnEstadoActivo.Count);
                Assert.Equal(2, GameVariables.disparosLlevados);

                // After 1.5 s both chains have left and their shots are counted back to 0.
                game.Hold(1.5f);
                Assert.Empty(GameVariables.cadenaMgr.EnEstadoActivo);
                Assert.Equal(0, GameVariables.disparosLlevados);
            });
        }

        [Fact]
        public void ChainHitScoresAndSplitsTheBubble()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                int points = GameVariables.puntos;
                game.Press(Keys.X);
                game.Hold(0.5f);
                Burbuja bubble = GameVariables.burbujaMgr.EnEstadoActivo.Single();
                // The single bubble is moved onto the flying chain, so the next step hits it. The
                // +100 and the two size-75 halves match the first entry of RuleTests' size table.
                bubble.Sprite.Position = new Vector2(324, 250);
                game.Step(TestGame.Frame);

                Assert.Equal(points + 100, GameVariables.puntos);
                Assert.Equal(new[] { 75, 75 }, GameVariables.burbujaMgr.EnEstadoActivo.Select(b => b.DataBurbuja.Tamanyo));
                Assert.Empty(GameVariables.cadenaMgr.EnEstadoActivo);
                Assert.Equal(0, GameVariables.disparosLlevados);
            });
        }

        [Fact]
        public void BubbleBouncesInsideTheScreenAndAnotherComesEveryEightSeconds()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                Burbuja bubble = GameVariables.burbujaMgr.EnEstadoActivo.Single();
                float lowest = 0, right = 0;
                // The loop runs 60 * 8 steps, which is the eight seconds in the test's name, so
                // one step is a sixtieth of a second.
                for (int i = 0; i < 60 * 8; i++)
                {
                    game.Step(TestGame.Frame);
                    lowest = MathHelper.Max(lowest, bubble.Sprite.Position.Y);
                    right = MathHelper.Max(right, bubble.Sprite.Position.X);
                }
                // The large bubble is 48 px wide: its centre stays 24 px off the floor and the wall,
                // and it heads back left.
                Assert.Equal(380 - 24, lowest);
                // 640 - 24 = 616 is the right wall limit for the centre, and it lies within
                // 610–620. The bubble's X then back in 300–400 shows it has turned round.
                Assert.InRange(right, 610, 620);
                Assert.InRange(bubble.Sprite.Position.X, 300, 400);
                // Eight seconds plus 0.1 brings in the second bubble.
                game.Hold(0.1f);
                Assert.Equal(2, GameVariables.burbujaMgr.EnEstadoActivo.Count);
            });
        }

        [Fact]
        public void BubbleHitCostsOneLifeThenThreeSecondsOfImmunity()
        {
            TestGame.Play(game =>
            {
                game.StartRound();
                var player = TestGame.Field<MadotsukiShooter>(game.Screen, "player");
                Burbuja bubble = GameVariables.burbujaMgr.EnEstadoActivo.Single();
                // The bubble is held 16 px above the player for 120 steps (2 s), yet only one life
                // is lost: after the first hit the player is immune, and the half Alpha marks
                // that.
                for (int i = 0; i < 120; i++)
                {
                    bubble.Sprite.Position = player.Sprite.Position - new Vector2(0, 16);
                    game.Step(TestGame.Frame);
                }
                Assert.Equal(2, GameVariables.vidas);
                Assert.Equal(0.5f, player.Sprite.Alpha);

                bubble.Sprite.Position = new Vector2(600, 100);
                // 2 s of contact plus 1.1 s is 3.1 s, just past the three seconds of immunity, so
                // Alpha is back to full.
                game.Hold(1.1f);
                Assert.Equal(1f, player.Sprite.Alpha);
            });
        }

        [Fact]
        public void GameOverKeepsTheRecordAndTheNextRoundStartsAfresh()
        {
            TestGame.Play(game =>
            {
                // Zeroing the record first means the record read after game over can only be this
                // round's score.
                GameVariables.record = 0;
                game.StartRound();
                game.Hold(0.5f, Keys.W);
                int score = GameVariables.puntos;
                var player = TestGame.Field<MadotsukiShooter>(game.Screen, "player");
                // With one life left, a single hit ends the game. Escape is then ignored and the
                // round screen stays.
                GameVariables.vidas = 1;
                GameVariables.burbujaMgr.EnEstadoActivo[0].Sprite.Position = player.Sprite.Position - new Vector2(0, 16);
                game.Hold(0.1f);
                Assert.True(PanicGameScreen.IsGameOver);
                game.Press(Keys.Escape);
                Assert.IsType<PanicGameScreen>(game.Screen);

                // After game over, 5.1 s pass before the title returns. The score has been kept as
                // the record by then.
                game.Hold(5.1f);
                Assert.IsType<TitleScreen>(game.Screen);
                Assert.Equal(score, GameVariables.record);
                // X on the title starts a fresh round: three lives, zero points and the game-over
                // flag cleared.
                game.Press(Keys.X);
                Assert.Equal(3, GameVariables.vidas);
                Assert.Equal(0, GameVariables.puntos);
                Assert.False(PanicGameScreen.IsGameOver);
            });
        }

        [Fact]
        public void AltXQuitsAndF11SwitchesFullScreen()
        {
            TestGame.Play(game =>
            {
                var graphics = (GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager));
                // Each F11 toggles GraphicsDeviceManager.ToggleFullScreen through
                // VideoModeManager, so two presses leave the window as it started.
                game.Press(Keys.F11);
                Assert.True(graphics.IsFullScreen);
                game.Press(Keys.F11);
                Assert.False(graphics.IsFullScreen);
                Assert.False(game.ExitRequested);
                game.Press(Keys.LeftAlt, Keys.X);
                Assert.True(game.ExitRequested);
            });
        }

        [Fact]
        public void CoverScreenSetsTheWindowTitleOnSpace()
        {
            TestGame.Play(game =>
            {
                // AddScreen only queues CoverScreen, so one step is needed before it becomes the
                // active screen.
                ScreenManager.Instance.AddScreen(new CoverScreen());
                game.Step(TestGame.Frame);
                Assert.IsType<CoverScreen>(game.Screen);
                game.Press(Keys.Space);
                Assert.Equal("O K  F R I E N D .", game.Window.Title);
            });
        }
    }
}
