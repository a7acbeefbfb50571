using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GostyCode.MonoGame.Runtime
{
    /// <summary>
    /// Lo que necesitan las pantallas y los objetos para actualizarse y dibujarse en cada frame.
    /// </summary>
    public class RenderContext
    {
        public SpriteBatch SpriteBatch { get; set; }
        public GraphicsDevice GraphicsDevice { get; set; }
        public GraphicsDeviceManager GraphicsDeviceManager { get; set; }
        /// <summary>
        /// Tiempo del frame en curso; el juego lo guarda aqui en cada Update.
        /// </summary>
        public GameTime GameTime { get; set; }
    }
}
