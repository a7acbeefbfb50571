using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using GostyCode.MonoGame.Runtime;
using SuperMadoPaf.GostyEngine.Screens;

namespace SuperMadoPaf.GostyEngine.Managers
{
    /// <summary>
    /// Gestor de pantallas: una sola pantalla activa, que empieza siendo SplashScreen.
    /// </summary>
    public class ScreenManager
    {
        private static ScreenManager instance;
        public static ScreenManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ScreenManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// El juego en marcha.
        /// </summary>
        public Game MainGame { get; set; }
        public Vector2 Dimensions { get; set; }

        private ContentManager content;
        private GameScreen currentScreen;
        /// <summary>
        /// Pantalla pedida con AddScreen, que entra al acabar el Update de la actual.
        /// </summary>
        private GameScreen nextScreen;

        public void Initialize()
        {
            currentScreen = new SplashScreen();
            currentScreen.Initialize();
        }

        public void LoadContent(ContentManager Content)
        {
            content = Content;
            currentScreen.LoadContent(Content);
        }

        /// <summary>
        /// Actualiza la pantalla actual y, si se ha pedido otra, la cambia despues, para que la
        /// actual no siga actualizandose con su contenido ya descargado.
        /// </summary>
        public void Update(RenderContext renderContext)
        {
            currentScreen.Update(renderContext);

            if (nextScreen != null)
            {
                currentScreen.UnloadContent();
                currentScreen = nextScreen;
                nextScreen = null;
                currentScreen.Initialize();
                currentScreen.LoadContent(content);
            }
        }

        public void Draw(RenderContext renderContext)
        {
            currentScreen.Draw(renderContext);
        }

        /// <summary>
        /// Sustituye la pantalla actual: se descarga la actual y se inicializa y carga la nueva con
        /// el ContentManager del juego.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            nextScreen = screen;
        }
    }
}
