using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.Entities2D
{
    /// <summary>
    /// Una textura con posicion, origen, escala, profundidad, transparencia y volteo.
    /// </summary>
    public class GameSprite
    {
        public Texture2D Texture { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 Origin { get; set; }
        public Vector2 Scale { get; set; } = Vector2.One;
        public float Depth { get; set; }
        public float Alpha { get; set; } = 1f;
        public SpriteEffects Effect { get; set; }
        public bool CanDraw { get; set; } = true;

        /// <summary>
        /// Ancho de lo que se dibuja, sin escala.
        /// </summary>
        public virtual int Width { get { return Texture.Width; } }
        /// <summary>
        /// Alto de lo que se dibuja, sin escala.
        /// </summary>
        public virtual int Height { get { return Texture.Height; } }

        public GameSprite(Texture2D texture)
        {
            Texture = texture;
        }

        public virtual void Update(RenderContext renderContext)
        {

        }

        /// <summary>
        /// Dibuja dentro del Begin/End de quien llama.
        /// </summary>
        public virtual void Draw(RenderContext renderContext)
        {
            if (CanDraw)
            {
                DrawRegion(renderContext, null);
            }
        }

        /// <summary>
        /// Dibuja la region dada de la textura, o toda si es null.
        /// </summary>
        protected void DrawRegion(RenderContext renderContext, Rectangle? sourceRectangle)
        {
            renderContext.SpriteBatch.Draw(Texture, Position, sourceRectangle, Color.White * Alpha, 0f, Origin, Scale, Effect, Depth);
        }
    }
}
