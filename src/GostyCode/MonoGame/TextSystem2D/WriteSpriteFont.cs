using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.TextSystem2D
{
    /// <summary>
    /// Escribe texto con una SpriteFont dentro del Begin/End de quien llama.
    /// </summary>
    public class WriteSpriteFont
    {
        /// <summary>
        /// El punto del texto que queda en la posicion dada.
        /// </summary>
        public enum TextAlignment
        {
            Center, TopLeft, Bottom, BottomLeft, BottomRight
        }

        public Vector2 Scale { get; set; } = Vector2.One;
        public float TextDepth { get; set; }
        public Color FontColor { get; set; } = Color.White;

        private SpriteFont font;
        private Vector2 position;
        private TextAlignment alignment;
        private string text;

        public WriteSpriteFont(SpriteFont font, Vector2 position, TextAlignment alignment, string text)
        {
            this.font = font;
            this.position = position;
            this.alignment = alignment;
            this.text = text;
        }

        /// <summary>
        /// Escribe el texto propio en su posicion.
        /// </summary>
        public void Draw(RenderContext renderContext)
        {
            WriteText(position, alignment, text, renderContext);
        }

        /// <summary>
        /// Escribe el texto dado con la escala, profundidad y color del escritor.
        /// </summary>
        public void WriteText(Vector2 position, TextAlignment alignment, string text, RenderContext renderContext)
        {
            Vector2 size = font.MeasureString(text);
            Vector2 origin = Vector2.Zero;
            switch (alignment)
            {
                case TextAlignment.Center:
                    origin = size / 2f;
                    break;
                case TextAlignment.Bottom:
                    origin = new Vector2(size.X / 2f, size.Y);
                    break;
                case TextAlignment.BottomLeft:
                    origin = new Vector2(0, size.Y);
                    break;
                case TextAlignment.BottomRight:
                    origin = size;
                    break;
            }

            renderContext.SpriteBatch.DrawString(font, text, position, FontColor, 0f, origin, Scale, SpriteEffects.None, TextDepth);
        }
    }
}
