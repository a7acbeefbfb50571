using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.Entities2D
{
    /// <summary>
    /// Base de los objetos del juego: se inicializan, reciben su textura, se actualizan y se dibujan.
    /// </summary>
    public abstract class GameObject2D
    {
        /// <summary>
        /// Un objeto que deja de estar activo lo retira quien lo gestiona.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool CanDraw { get; set; } = true;

        public abstract void Initialize();
        public abstract void LoadObject(Texture2D texture);
        public abstract void Update(RenderContext renderContext);
        public abstract void Draw(RenderContext renderContext);
    }
}
