/*
 * Draws the title at double scale in the middle of the screen, with two normal-size lines near the
 * bottom. It then waits for input: X adds a new PanicGameScreen and Escape exits the game. One
 * writer draws all three lines, and its Scale is changed between calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using GostyCode.MonoGame.TextSystem2D;
using GostyCode.MonoGame.Runtime;
using GostyCode.MonoGame.InputSystems;
using SuperMadoPaf.GostyEngine.Managers;

namespace SuperMadoPaf.GostyEngine.Screens
{
    /// <summary>
    /// Pantalla del titulo del juego.
    /// </summary>
    public class TitleScreen : GameScreen
    {
        private WriteSpriteFont titleWriter;
        private SpriteFont normalFont;

        private SoundEffect selectSound;

        public override void Initialize()
        {
            
        }

        public override void LoadContent(ContentManager Content)
        {
            base.LoadContent(Content);

            // Loaded through the ContentManager passed in, not through the screen's own content
            // field.
            selectSound = Content.Load<SoundEffect>("Sound/OptionSelect");

            normalFont = Content.Load<SpriteFont>("Font/NormalFont");

            // The placeholder text and position do not matter, because Draw passes its own text
            // and position on each WriteText call.
            titleWriter = new WriteSpriteFont(normalFont, Vector2.Zero, WriteSpriteFont.TextAlignment.Center, " ");
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(RenderContext renderContext)
        {

            // X and Escape are checked separately, so both can act in the same frame.
            if (InputSystem.KeyWasPressed(Keys.X))
            {
                ScreenManager.Instance.AddScreen(new PanicGameScreen());
            }

            if (InputSystem.KeyWasPressed(Keys.Escape))
            {
                ScreenManager.Instance.MainGame.Exit();
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            GraphicsDevice graphicsDevice = ScreenManager.Instance.MainGame.GraphicsDevice;
            SpriteBatch spriteBatch = renderContext.SpriteBatch;

            graphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.BackToFront, blendState: null, SamplerState.PointClamp, DepthStencilState.Default, null, null, null);

            // Scale stays on the writer between calls and between frames, so it is set back to 1
            // after the title and before the smaller lines.
            titleWriter.Scale = new Vector2(2.0f);
            titleWriter.WriteText(new Vector2(MyGame1.ScreenSize.X / 2, MyGame1.ScreenSize.Y / 2), WriteSpriteFont.TextAlignment.Center, "Super Mado Paf!!", renderContext);
            titleWriter.Scale = new Vector2(1.0f);
            // With bottom alignment at Y - 40 and Y - 20, the lines sit 20 pixels apart; for a
            // height of 480 they end at 440 and 460.
            titleWriter.WriteText(new Vector2(MyGame1.ScreenSize.X / 2, MyGame1.ScreenSize.Y - 40), WriteSpriteFont.TextAlignment.Bottom, "Press X to start", renderContext);
            titleWriter.WriteText(new Vector2(MyGame1.ScreenSize.X / 2, MyGame1.ScreenSize.Y - 20), WriteSpriteFont.TextAlignment.Bottom, "Version 0.00 - by syvibex", renderContext);

            spriteBatch.End();
        }

    }
}
