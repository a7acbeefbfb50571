using Microsoft.Xna.Framework.Content;
using GostyCode.MonoGame.Runtime;

namespace SuperMadoPaf.GostyEngine.Screens
{
    /// <summary>
    /// Clase base de las pantallas del juego.
    /// </summary>
    public class GameScreen
    {
        /// <summary>
        /// Per-screen content manager, created in LoadContent and unloaded in UnloadContent.
        /// </summary>
        protected ContentManager content;

        public virtual void Initialize()
        {
            
        }

        /// <summary>
        /// Subclasses must call base.LoadContent before UnloadContent can run, or content is still
        /// null there.
        /// </summary>
        public virtual void LoadContent(ContentManager Content)
        {
            // Cargar el contenido de forma local en cada pantalla.
            content = new ContentManager(Content.ServiceProvider, "Content");
        }

        /// <summary>
        /// Only assets loaded through content are released; assets loaded via the shared manager
        /// stay cached.
        /// </summary>
        public virtual void UnloadContent()
        {
            // Liberar el contenido cargado en la pantalla.
            content.Unload();
        }

        public virtual void Update(RenderContext renderContext)
        {
            
        }

        public virtual void Draw(RenderContext renderContext)
        {
            
        }
    }
}
