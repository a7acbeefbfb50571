using GostyCode.MonoGame.Animation2D;
using GostyCode.MonoGame.Runtime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using SuperMadoPaf.GostyEngine.GlobalZone;
using GostyCode.MonoGame.Entities2D;

namespace SuperMadoPaf.GostyEngine.Characters
{
    /// <summary>
    /// Cadena que dispara el jugador hacia arriba, formada por eslabones.
    /// </summary>
    public class Cadena : GameObject2D
    {
        public enum Partes
        {
            Gancho, Cuerpo, Cola
        }
        public struct Eslabon
        {
            public Partes Tipo;
            public float Velocidad;
            public Vector2 CollisionBoxDimensions;
            public bool Activo;
            public Rectangle CollisionBox;

            /// <summary>
            /// Crea un eslabon inactivo con su caja de colision
            /// </summary>
            /// <param name="tipo"> Gancho, Cuerpo o Cola </param>
            /// <param name="velocidad"> Velocidad de subida del Eslabon</param>
            /// <param name="sizeBox"> Tamanyo de la caja de colision </param>
            public Eslabon(Partes tipo, float velocidad, Vector2 sizeBox)
            {
                Tipo = tipo;
                Velocidad = velocidad;
                CollisionBoxDimensions = sizeBox;
                Activo = false;
                CollisionBox = new Rectangle(0, 0, (int)sizeBox.X, (int)sizeBox.Y);
            }
        }

        //_________________ OBJETOS
        /// <summary>
        /// Lista de eslabones
        /// </summary>
        public List<AnimatedGameSprite> Sprites { get; set; }


        // ____________________________________________ LISTAS DE ESLABONES DE CADENA

        public List<Eslabon> Eslabones { get; set; }

        //__________________ Sprites

        Texture2D setCadena;
        SpriteAnimation ganchoSpriteset;
        SpriteAnimation cuerpoSpriteset;
        SpriteAnimation colaSpriteset;
        int[] framesGancho; // Animacion para generar mas frames
        int[] framesCuerpo; // Animacion para generar bucle de frames

        Vector2 puntoInicialDisparo;
        int fps;

        // Propiedades caracteristicas de la Cadena
        float velocidadCadena;
        


        // _______________________________________________ COLISIONES

        // Necesitado para colision con otros objetos
        public Rectangle CollisionBox { get; private set; }
        /// <summary>
        /// This sums the height of every link, and becomes the height of the whole chain's collision
        /// box.
        /// </summary>
        int collisionBoxInY = 0; // Todos los "hijos" juntos



        //_________________________________ CONSTRUCTORES I
        /// <summary>
        /// Crea la cadena en el punto de disparo
        /// </summary>
        /// <param name="x">Posici'on del gancho</param>
        /// <param name="velocidad">Velocidad de subida</param>
        public Cadena(float x, float velocidad)
        {
            // The chain starts 10 pixels above the floor line; links are drawn only once they rise
            // above this point.
            puntoInicialDisparo = new Vector2(x, GameVariables.puntoDelSuelo - 10);
            fps = 8;
            velocidadCadena = velocidad;
        }

        // LOAD
        public override void Initialize()
        {
            Sprites = new List<AnimatedGameSprite>();
            Eslabones = new List<Eslabon>();
            // Hook and body frames alternate on one sheet of 3 columns by 2 rows: even frames are
            // the hook and odd frames the body.
            framesGancho = new int[3] { 0, 2, 4 };
            framesCuerpo = new int[3] { 1, 3, 5 };
        }

        public override void LoadObject(Texture2D texture)
        {
            setCadena = texture;

            // ____________________________________________ Animaciones de Cadena
            ganchoSpriteset = new SpriteAnimation(setCadena, 3, 2, framesGancho);
            ganchoSpriteset.DurationAnim = fps;

            cuerpoSpriteset = new SpriteAnimation(setCadena, 3, 2, framesCuerpo);
            cuerpoSpriteset.DurationAnim = fps;

            colaSpriteset = new SpriteAnimation();
            colaSpriteset.AddFrame(9, 32, 8, 8);
            colaSpriteset.AddFrame(9, 40, 8, 8);
            colaSpriteset.DurationAnim = fps;

            // ____________________________________________ Creacion de los Sprites de los Eslabones
            var numEslabones = (MyGame1.ScreenSize.Y / 16); // 32 / 2
            for (int i = 0; i < numEslabones; i++)
            {
                Sprites.Add(new AnimatedGameSprite(setCadena));
                Sprites[i].Depth = .3f;

                if (i == 0) // Gancho
                {
                    Sprites[i].Position = puntoInicialDisparo;

                    // Colision Box. Recordar, basado en tamanyo del Sprite
                    var eslabonX = new Eslabon(Partes.Gancho, velocidadCadena, new Vector2(8, 16));
                    // Only the hook is active; it alone decides, when it passes the top, that the
                    // chain is removed.
                    eslabonX.Activo = true;
                    eslabonX.CollisionBox.X = (int)Sprites[i].Position.X;
                    eslabonX.CollisionBox.Y = (int)Sprites[i].Position.Y;
                    collisionBoxInY += (int)eslabonX.CollisionBoxDimensions.Y;
                    Eslabones.Add(eslabonX);

                    Sprites[i].CurrentAnimation = ganchoSpriteset; // Animacion
                }
                else // Cuerpo
                {
                    // Colision Box. Recordar, basado en tamanyo del Sprite
                    var eslabonX = new Eslabon(Partes.Cuerpo, velocidadCadena, new Vector2(8, 16));
                    // Body links start stacked below the shot point, one link height apart, and
                    // rise in step with the hook.
                    Sprites[i].Position = new Vector2(puntoInicialDisparo.X, puntoInicialDisparo.Y + eslabonX.CollisionBoxDimensions.Y * i);

                    eslabonX.Activo = false;
                    eslabonX.CollisionBox.X = (int)Sprites[i].Position.X;
                    eslabonX.CollisionBox.Y = (int)Sprites[i].Position.Y;
                    collisionBoxInY += (int)eslabonX.CollisionBoxDimensions.Y;
                    Eslabones.Add(eslabonX);

                    Sprites[i].CurrentAnimation = cuerpoSpriteset; // Animacion
                }

                // Animacion
                Sprites[i].PlayAnimation(true);
            }
        }

        public override void Update(RenderContext renderContext)
        {
            // Actualizar cada Eslabon
            for (int i = 0; i < Sprites.Count; i++)
            {
                try // En caso de que haya un error inesperado con una imagen
                {
                    Sprites[i].Origin = new Vector2(Sprites[i].Width / 2, Sprites[i].Height);
                    Sprites[i].CanDraw = true;
                }
                catch
                {
                    Sprites[i].CanDraw = false;
                }

                // Solo se dibuja lo que ya ha subido por encima del punto de disparo
                if (Sprites[i].Position.Y < puntoInicialDisparo.Y)
                {
                    // This overrides the CanDraw set in the try block above, so a link below the
                    // shot point is hidden even when its frame is valid.
                    Sprites[i].CanDraw = true;
                }
                else
                {
                    Sprites[i].CanDraw = false;
                }

                // Eliminar cadena si sale de la pantalla
                if (Sprites[i].Position.Y < 0 && Eslabones[i].Activo) // Desaparece el gancho y los eslabones que tenga activos
                { IsActive = false; }

                // UPDATE de los Sprites
                Sprites[i].Update(renderContext);

                // Control de posicion
                var deltaTime = renderContext.GameTime.ElapsedGameTime.TotalSeconds;
                var newPos = Sprites[i].Position;
                newPos.Y -= (float)(Eslabones[i].Velocidad * deltaTime);
                Sprites[i].Position = newPos;
            }

            // Actuzalizar colision con el mundo, usa el primer "sprite" que es el que determina a todos los demas, y la suma de todos en y
            CollisionBox = new Rectangle((int)Sprites[0].Position.X, (int)Sprites[0].Position.Y, (int)Eslabones[0].CollisionBoxDimensions.X, collisionBoxInY);


            // Colisiones
            if(GameVariables.burbujaMgr.CompruebaColisionConCadena(this.CollisionBox))
            {
                 // A chain that hits a bubble is deactivated at once, so one shot only counts
                 // once.
                 this.IsActive = false;
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            var spriteBatch = renderContext.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default);

            // Actualizar cada Eslabon
            for (int i = 0; i < Sprites.Count; i++)
            {
                Sprites[i].Draw(renderContext);
            }
            spriteBatch.End();
        }
    }
}
