using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Animation2D;
using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.Entities2D
{
    /// <summary>
    /// Sprite que dibuja el frame en curso de su animacion.
    /// </summary>
    public class AnimatedGameSprite : GameSprite
    {
        public SpriteAnimation CurrentAnimation { get; set; }

        private int currentFrame;
        private double frameTime;
        private bool isPlaying;
        private bool isLooping;

        /// <summary>
        /// Rectangulo del frame en curso; null si no hay animacion o si el frame no existe en la
        /// animacion recien puesta, hasta que se reinicie.
        /// </summary>
        public Rectangle? DrawRect
        {
            get
            {
                if (CurrentAnimation == null || currentFrame >= CurrentAnimation.Frames.Count)
                {
                    return null;
                }
                return CurrentAnimation.Frames[currentFrame];
            }
        }

        public override int Width { get { return DrawRect.Value.Width; } }
        public override int Height { get { return DrawRect.Value.Height; } }

        public AnimatedGameSprite(Texture2D texture) : base(texture)
        {

        }

        /// <summary>
        /// Reproduce la animacion en curso desde el frame en que este, en bucle o una sola vez.
        /// </summary>
        public void PlayAnimation(bool loop)
        {
            isPlaying = true;
            isLooping = loop;
        }

        /// <summary>
        /// Si la animacion ha cambiado respecto a la anterior, vuelve a su primer frame.
        /// </summary>
        public void CompareAnimationState(SpriteAnimation current, SpriteAnimation previous)
        {
            if (current != previous)
            {
                currentFrame = 0;
                frameTime = 0;
            }
        }

        /// <summary>
        /// Avanza los frames segun el tiempo de juego transcurrido.
        /// </summary>
        public override void Update(RenderContext renderContext)
        {
            if (!isPlaying || CurrentAnimation == null)
            {
                return;
            }

            frameTime += renderContext.GameTime.ElapsedGameTime.TotalSeconds;
            double frameDuration = 1.0 / CurrentAnimation.DurationAnim;
            while (isPlaying && frameTime >= frameDuration)
            {
                frameTime -= frameDuration;
                currentFrame++;
                if (currentFrame >= CurrentAnimation.Frames.Count)
                {
                    if (isLooping)
                    {
                        currentFrame = 0;
                    }
                    else
                    {
                        currentFrame = CurrentAnimation.Frames.Count - 1;
                        isPlaying = false;
                    }
                }
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            if (CanDraw && DrawRect.HasValue)
            {
                DrawRegion(renderContext, DrawRect);
            }
        }
    }
}
