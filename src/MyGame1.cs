using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using GostyCode.MonoGame.ScreenModeManager;
using GostyCode.MonoGame.InputSystems;
using GostyCode.MonoGame.TextSystem2D;
using GostyCode.MonoGame.Runtime;
using GostyCode.MonoGame.Tilemap2D;
using SuperMadoPaf.GostyEngine.Screens;
using SuperMadoPaf.GostyEngine.Managers;


namespace SuperMadoPaf
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class MyGame1 : Game
    {       
        /// <summary>
        /// The graphics device manager must be created in the constructor; MonoGame looks it up as
        /// a service before Initialize runs.
        /// </summary>
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// La clase del motor.
        /// </summary>
        private RenderContext renderContext;
        private VideoModeManager videoModeMgr;

        /// <summary>
        /// Para la cuadrícula 2D de juego.
        /// </summary>
        private Vector2 screenSize;
        /// <summary>
        /// Static copy of the starting grid size so screens can centre text without a reference to
        /// the game; it is set once and not updated when the screen mode changes.
        /// </summary>
        public static Vector2 ScreenSize { get; private set; }

        /// <summary>
        /// The grid is fixed at 640x480 here, before Initialize, so ScreenSize is already valid
        /// when screens are created.
        /// </summary>
        public MyGame1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Detalles de la cuadrícula inicial.
            screenSize.X = 640;
            screenSize.Y = 480;
            ScreenSize = screenSize;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            Window.Title = "Super Mado Paf!!";

            // Motor básico.
            renderContext = new RenderContext();
            

            // Cambio de pantalla .
            videoModeMgr = new VideoModeManager();

            // Gestor de pantallas.
            ScreenManager.Instance.Initialize();

            // Para que sea accesible.
            ScreenManager.Instance.MainGame = this;

            // The screen manager needs the dimensions before they are copied into the back buffer
            // size below.
            ScreenManager.Instance.Dimensions = screenSize;

            // Dimensiones iniciales de la pantalla.
            graphics.PreferredBackBufferWidth = (int)ScreenManager.Instance.Dimensions.X;
            graphics.PreferredBackBufferHeight = (int)ScreenManager.Instance.Dimensions.Y;
            // Without ApplyChanges the preferred sizes take effect only on a later device reset.
            graphics.ApplyChanges();

            // base.Initialize calls LoadContent, so the render context and screen manager must
            // already exist at this point.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The render context gets the sprite batch and device only here, so nothing may draw
            // through it before LoadContent.
            renderContext.SpriteBatch = spriteBatch;
            renderContext.GraphicsDevice = graphics.GraphicsDevice;
            renderContext.GraphicsDeviceManager = graphics;
            // Screens load from here, after the render context is filled in.
            ScreenManager.Instance.LoadContent(Content);

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Input is polled first so every check below and every screen sees the same key state
            // this frame.
            InputSystem.Update();

            // Para salir.
            if (InputSystem.KeyDown(Keys.LeftAlt) && InputSystem.KeyDown(Keys.X))
            {
                Exit();
            }

            // Cambio de pantalla.
            if (InputSystem.KeyWasPressed(Keys.F11))
            {
                // F11 toggles the mode through the render context, which holds the graphics device
                // manager.
                videoModeMgr.ChangeScreenMode(renderContext);
            }

            // GameTime is stored on the context each frame because screens and timers read elapsed
            // time from it, not from the parameter.
            renderContext.GameTime = gameTime;
            ScreenManager.Instance.Update(renderContext);

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Each screen clears again with its own colour, so this clear only shows when a screen
            // does not.
            GraphicsDevice.Clear(Color.Transparent);

            ScreenManager.Instance.Draw(renderContext);

            base.Draw(gameTime);
        }
    }
}
