using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GostyCode.MonoGame.Animation2D
{
    /// <summary>
    /// Lista de frames (rectangulos de una hoja de sprites) y su velocidad.
    /// </summary>
    public class SpriteAnimation
    {
        public List<Rectangle> Frames { get; private set; } = new List<Rectangle>();
        /// <summary>
        /// Velocidad de la animacion, en frames por segundo.
        /// </summary>
        public float DurationAnim { get; set; }

        public SpriteAnimation()
        {

        }

        /// <summary>
        /// Corta la hoja en una rejilla y toma las celdas dadas, contadas por filas desde arriba a la
        /// izquierda.
        /// </summary>
        public SpriteAnimation(Texture2D texture, int columns, int rows, int[] frames)
        {
            int width = texture.Width / columns;
            int height = texture.Height / rows;
            foreach (int frame in frames)
            {
                AddFrame(frame % columns * width, frame / columns * height, width, height);
            }
        }

        public void AddFrame(int x, int y, int width, int height)
        {
            Frames.Add(new Rectangle(x, y, width, height));
        }
    }
}
