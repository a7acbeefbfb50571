/*
 * Shows one line of text centred on the screen and changes the window title when Space is pressed;
 * it never moves to another screen. The font is loaded once per instance and kept if LoadContent
 * runs again, while the writer is rebuilt on every load.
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
    /// Pantalla de portada segun el juego.
    /// </summary>
    public class CoverScreen : GameScreen
    {
        private WriteSpriteFont coverWriter;
        private SpriteFont normalFont;

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent(ContentManager Content)
        {
            base.LoadContent(Content);

            // The null check keeps the font already loaded if LoadContent runs again on the same
            // instance.
            if(normalFont == null)
            {
                normalFont = Content.Load<SpriteFont>("Font/NormalFont");
            }

            // The text is anchored at the screen centre, worked out from MyGame1.ScreenSize; for
            // 640 by 480 that is (320, 240).
            coverWriter = new WriteSpriteFont(normalFont, new Vector2(MyGame1.ScreenSize.X / 2, MyGame1.ScreenSize.Y / 2),
                WriteSpriteFont.TextAlignment.Center, "Im be a center");
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(RenderContext renderContext)
        {
            if (InputSystem.KeyWasPressed(Keys.Space))
            {
                ScreenManager.Instance.MainGame.Window.Title = "O K  F R I E N D .";
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            SpriteBatch spriteBatch = renderContext.SpriteBatch;

            // Nothing is cleared here, so the text is drawn over whatever the device was last
            // cleared to.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, SamplerState.PointClamp, DepthStencilState.Default, null, null, null);

            coverWriter.Draw(renderContext);

            spriteBatch.End();
        }
    }
}
