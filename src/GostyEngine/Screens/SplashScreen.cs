/*
 * Shows centred credit text on a black screen, then moves to the title screen after 8 seconds, or
 * sooner if X is pressed. The timer is made in LoadContent, so the countdown starts once content
 * is loaded. Update advances the timer before it checks the key.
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
using SuperMadoPaf.GostyEngine.Utils;

namespace SuperMadoPaf.GostyEngine.Screens
{
    /// <summary>
    /// Pantalla de soporte informativo del juego.
    /// </summary>
    public class SplashScreen : GameScreen
    {
        private WriteSpriteFont infoWriter;
        private SpriteFont normalFont;

        private GameTimer infoTimer;
        
        
        /// <summary>
        /// This empty override does not call the base method, which is empty as well.
        /// </summary>
        public override void Initialize()
        {
            
        }

        public override void LoadContent(ContentManager Content)
        {
            base.LoadContent(Content);

            normalFont = Content.Load<SpriteFont>("Font/NormalFont");

            infoWriter = new WriteSpriteFont(normalFont, new Vector2(MyGame1.ScreenSize.X/2, MyGame1.ScreenSize.Y/2),
                WriteSpriteFont.TextAlignment.Center,
                "Game for Dream Diary Jam 4 (2020)\n\nCreated by: syvibex\n\nPowered by: MonoGame 3.7.1 OpenGL");
            // 8 seconds; a new timer is already running, so the Resume call that follows has no
            // effect.
            infoTimer = new GameTimer(8);
            infoTimer.Resume();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }


        public override void Update(RenderContext renderContext)
        {

            infoTimer.Update(renderContext);
            // X is checked first, and else if makes sure only one TitleScreen is added in a frame.
            if (InputSystem.KeyWasPressed(Keys.X))
            {
                ScreenManager.Instance.AddScreen(new TitleScreen());
            }
            else if (infoTimer.TimeOver)
            {
                // TimeOver stays true, so this branch is reached again in every later frame in
                // which this screen is updated.
                ScreenManager.Instance.AddScreen(new TitleScreen());
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            GraphicsDevice graphicsDevice = ScreenManager.Instance.MainGame.GraphicsDevice;
            SpriteBatch spriteBatch = renderContext.SpriteBatch;

            // The screen is cleared to black before the batch starts.
            graphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.BackToFront, blendState: null, SamplerState.PointClamp, DepthStencilState.Default, null, null, null);
            
            infoWriter.Draw(renderContext);

            spriteBatch.End();
        }
    }
}
