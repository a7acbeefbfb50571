using GostyCode.MonoGame.Entities2D;
using GostyCode.MonoGame.Runtime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Utils;

namespace SuperMadoPaf.GostyEngine.Characters
{
    // ________________________________________________ BURBUJA
    /// <summary>
    /// Agrupado el control de la clase Burbuja aqui. <br />
    /// Recoge las variables de Burbuja de <seealso cref="SuperMadoPaf.GostyEngine.GlobalZone.GameVariables"/>
    /// </summary>
    public class Burbuja : GameObject2D
    {
        // ____________________________________________ PROPERTIES
        public GameSprite Sprite { get; set; }
        public GlobalZone.StructBox.BurbujaData DataBurbuja { get; private set; }
        public Rectangle CollisionBox { get; private set; }

        // ____________________________________________ LOCAL VARS
        private float velocityX;
        private float velocityY;
        private float rebote = -10;
        private float reboteInicial;
        private float gravedad = .2f;
        private int frameCount = 0;
        private int direction = 1; // 1: derecha, -1: izquierda
        Vector2 beginPosition; // Hace falta a la hora de inicializar el objeto Objeto en el juego
        Vector2 hitboxWorldSize; // Hace falta de cara a colision contra el mundo

        /// <summary>
        /// Pido datos en este constructor
        /// </summary>
        public Burbuja(Vector2 position, StructBox.BurbujaData data, int direction = 1)
        {
            DataBurbuja = data;
            
            // Evita cosas raras, restringiendo valores
            if (direction < -1) direction = -1;
            else if (direction > 1) direction = 1;

            this.direction = direction;
            this.beginPosition = position;
        }

        public override void Initialize()
        {
            velocityX = 100;
            // The first-frame push is 40% of the normal bounce, so with rebote at -10 it is -4.
            reboteInicial = rebote * .4f;
        }

        public override void LoadObject(Texture2D texture)
        {
            Sprite = new GameSprite(texture);

            Sprite.Depth = .3f;

            Sprite.Scale = new Vector2(DataBurbuja.Escala);
            Sprite.Position = beginPosition;
            Sprite.Origin = new Vector2(Sprite.Width / 2f, Sprite.Height / 2f);
        }

        public override void Update(RenderContext renderContext)
        {
            if (!IsActive) return;

            // Necesitado para colision con otros objetos
            hitboxWorldSize.X = (int)((Sprite.Width * DataBurbuja.Escala) / 2f);
            hitboxWorldSize.Y = (int)((Sprite.Height * DataBurbuja.Escala) / 2f);
            // The box is centred on the position because LoadObject sets the origin at the sprite
            // centre.
            CollisionBox = new Rectangle(
                (int)(Sprite.Position.X - hitboxWorldSize.X),
                (int)(Sprite.Position.Y - hitboxWorldSize.Y),
                (int)(Sprite.Width * DataBurbuja.Escala),
                (int)(Sprite.Height * DataBurbuja.Escala)
                );
            
            // Actualizar el estar comun del tal
            Sprite.Update(renderContext);

            // Control de poisici'on
            var deltaTime = renderContext.GameTime.ElapsedGameTime.TotalSeconds;
            var newPos = Sprite.Position;
            Mueve(ref newPos, deltaTime);
            Sprite.Position = newPos;

            frameCount++;
        }

        public override void Draw(RenderContext renderContext)
        {
            if (!CanDraw) return;
            var spriteBatch = renderContext.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.FrontToBack, null, SamplerState.PointClamp, DepthStencilState.Default);
            Sprite.Draw(renderContext);
            spriteBatch.End();
        }

        /// <summary>
        /// Comportar dependiendo de la velocidad y donde toque
        /// </summary>
        private void Mueve(ref Vector2 position, double deltaTime)
        {
            // Eje X. Limita a la hitbox
            if (direction == 1) // Hacia la derecha
            {
                // Direction only flips when the bubble is moving toward that wall, so a bubble
                // already past the edge still turns back instead of flipping every frame.
                if (position.X >= MyGame1.ScreenSize.X - hitboxWorldSize.X)
                {
                    direction = -1;
                }
            }
            else // Hacia la izquierda
            {
                if (position.X <= 0 + hitboxWorldSize.X)
                {
                    direction = 1;
                }
            }

            // Velocidad
            position.X += (float)(velocityX * deltaTime * direction);

            // Eje Y
            if (frameCount < 1) // La primera vez, rebote mucho menor, para evitar generadores de burbujas
            {
                // Only on the first frame is the bubble given a small upward push, so a newly
                // spawned bubble rises less than a normal bounce.
                velocityY += reboteInicial;
            }
            velocityY += gravedad; // Se aplica la inercia de la gravedad
            position.Y += velocityY;
            if (position.Y >= GameVariables.puntoDelSuelo - hitboxWorldSize.Y) // Ajusta los "rebotes" exagerados
            {
                // The bubble is clamped back onto the floor line before the bounce so it never
                // stays sunk below the floor.
                position.Y -= (position.Y - (GameVariables.puntoDelSuelo - hitboxWorldSize.Y));
                // Each floor contact resets vertical speed to the same value, so bounce height
                // stays constant and does not decay.
                velocityY = rebote;
            }
        }
    }
}
