using GostyCode.MonoGame.Animation2D;
using GostyCode.MonoGame.Entities2D;
using GostyCode.MonoGame.InputSystems;
using GostyCode.MonoGame.Runtime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Managers;
using SuperMadoPaf.GostyEngine.Screens;
using SuperMadoPaf.GostyEngine.Utils;
using System;
using System.Diagnostics;

namespace SuperMadoPaf.GostyEngine.Characters
{
    /// <summary>
    /// Madotsuki, a.k.a "chica de morado que dispara". OJO, no debe ser efectivo, sino por defecto debe estar a la misma velocidad y sin derecha ni izquierda.
    /// </summary>
    public class MadotsukiShooter : GameObject2D
    {
        // ____________________________________________ PROPIEDADES
        public AnimatedGameSprite Sprite { get; set; }
        public Rectangle CollisionBox { get; private set; }
        public float VelocityShoot { get; set; } // Velocidad de Lanzamiento de la Cadena
        public Effect Shader { get; set; } // Shader para parpadear

        // ____________________________________________ VARIABLES LOCALES
        private float velocidadX = 120;
        private int fps = 8;
        PlayerState currentState;
        PlayerState previousState;
        SpriteAnimation currentAnim;
        SpriteAnimation previousAnim;
        SpriteAnimation moveAnim;
        SpriteAnimation idleAnim;

        int[] moveFrames;
        int[] idleFrames;

        // Control del movimiento necesario en las colisiones
        private int direction = 0; // 1 - Derecha, -1 - Izquierda, 0 - Nada
        private int lastDirection = 0;

        // Inmunidad
        GameTimer inmuneTimer;
        bool IsInmune;


        public MadotsukiShooter()
        {
            // {Nada prácticamente porque no hay nada más en el constructor}
        }

        public override void Initialize()
        {
            VelocityShoot = 320;
            moveFrames = new[] { 0, 1, 0, 2 };
            idleFrames = new[] { 3 };

            // Estado inicial del jug
            currentState = PlayerState.Quieto;

            // Inmunidad
            inmuneTimer = new GameTimer(3);
            IsInmune = false;
        }

        public override void LoadObject(Texture2D texture)
        {
            Sprite = new AnimatedGameSprite(texture);
            Sprite.Depth = .2f;

            // Posicion por defecto
            var pos = new Vector2(MyGame1.ScreenSize.X / 2, GameVariables.puntoDelSuelo);
            Sprite.Position = pos;

            // Necesario
            if (velocidadX <= 1) { velocidadX = 1; }

            // Animaciones
            moveAnim = new SpriteAnimation(Sprite.Texture, 1, 4, moveFrames);
            moveAnim.DurationAnim = fps;
            idleAnim = new SpriteAnimation(Sprite.Texture, 1, 4, idleFrames);
            idleAnim.DurationAnim = fps;
            currentAnim = idleAnim;

            // Chivarle la animacion al Sprite
            Sprite.CurrentAnimation = currentAnim;
            Sprite.PlayAnimation(true);
        }

        public override void Update(RenderContext renderContext)
        {
            #region Solución al error de obtener DrawRect null cuando se pone una animación nueva.
            try
            {
                // Dibujado y respecto donde rota
                Sprite.Origin = new Vector2(Sprite.DrawRect.Value.Width / 2, Sprite.DrawRect.Value.Height);

                Sprite.CanDraw = true;
            }
            catch (Exception)
            {

                System.Diagnostics.Debug.WriteLine("No hay frame del objeto, saltando frame");
                // DrawRect can be null right after an animation change; this frame is skipped
                // instead of drawing or throwing.
                Sprite.CanDraw = false; // Saltar este frame sin dibujar para que no tire por esta vía la excepcion
            }

            // _______ Collision Box
            try
            {
                // Obtenemos la posicion exacta de colision para evitar difs de posicion
                // Se usan los propios datos del sprite para obtener la hitbox
                CollisionBox = new Rectangle(
                    (int)Sprite.Position.X - (Sprite.DrawRect.Value.Width / 2),
                    (int)Sprite.Position.Y - Sprite.DrawRect.Value.Height,
                    Sprite.DrawRect.Value.Width, Sprite.DrawRect.Value.Height
                    );
            }
            catch (Exception)
            {
            }
            #endregion

            // ___ PARAMETRO DE ANIMACION
            // Guardamos ANIMACION
            previousAnim = currentAnim;
            currentAnim = Sprite.CurrentAnimation;
            Sprite.CompareAnimationState(currentAnim, previousAnim); // Reinicia la posible animacion en curso

            // While the game is over the player neither moves, shoots nor takes hits, and Draw
            // shows nothing.
            if (PanicGameScreen.IsGameOver == false) // Al irse este del juego, los objetos se reinicializan por lo que no llega a eliminarse nunca el juego
            {
                // Update General
                Sprite.Update(renderContext);

                // Update del Movimiento
                var deltaTime = renderContext.GameTime.ElapsedGameTime.TotalSeconds;
                var newPos = Sprite.Position;

                // Controles de input para disparar
                if (InputSystem.KeyWasPressed(Keys.X))
                {
                    // Shoots from the player's current X before this frame's move is applied.
                    GameVariables.cadenaMgr.DisparaUna(Sprite.Position.X, VelocityShoot);
                }

                // Control de movimiento del Sprite
                lastDirection = direction;
                direction = Mueve(ref newPos, deltaTime);

                // Voltear la imagen del Sprite
                EspejarSprite(Sprite, direction, lastDirection);

                // Control de la Animacion del Sprite
                Anima(currentState, Sprite);

                // INMUNIDAD
                GestionaInmune(renderContext, Sprite);

                // Evitar que pueda salirse de la pantalla
                // Esta función es un método auxiliar para que el método no sea muy grande. HELPER METHOD. Toma vector X e Y
                // Mantener dentro de la ventana
                Contener(ref newPos);

                // Conseguir movimiento en si. La Posicion recibe la nueva Posicion
                Sprite.Position = newPos;
            }
        }

        public override void Draw(RenderContext renderContext)
        {
            if (!PanicGameScreen.IsGameOver)
            {
                var spriteBatch = renderContext.SpriteBatch;
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default);
                Sprite.Draw(renderContext); // Dibuja el Sprite aqui e internamente sus animaciones
                spriteBatch.End();
            }
        }


        // ________________________________________________ - MÉTODOS PRIVADOS - _________________________________________________
        private int Mueve(ref Vector2 position, double deltaTime)
        {
            int tempDirection = 0;

            if (InputSystem.KeyDown(Keys.Left))
            {
                // The step is cut to whole pixels: at 120 px/s and 60 fps it is 2 pixels, and at
                // very high frame rates it can round down to zero.
                position.X -= (int)(velocidadX * deltaTime);
                currentState = PlayerState.Andando;
                tempDirection = -1;
            }
            else if (InputSystem.KeyDown(Keys.Right))
            {
                position.X += (int)(velocidadX * deltaTime);
                currentState = PlayerState.Andando;
                tempDirection = 1;
            }
            else
            {
                currentState = PlayerState.Quieto;
                tempDirection = 0;
            }

            return tempDirection;
        }

        private void Contener(ref Vector2 pos)
        {
            if (pos.X < 10)
            {
                pos.X = 10;
            }
            else if (pos.X > MyGame1.ScreenSize.X - 10)
            {
                pos.X = MyGame1.ScreenSize.X - 10;
            }
        }

        private void Anima(PlayerState state, AnimatedGameSprite sprite)
        {
            switch (state)
            {
                case PlayerState.Quieto:
                    sprite.CurrentAnimation = idleAnim;
                    // Idle plays without looping, while walking loops below.
                    sprite.PlayAnimation(false);
                    break;
                case PlayerState.Andando:
                    sprite.CurrentAnimation = moveAnim;
                    sprite.PlayAnimation(true);
                    break;
            }
        }

        private void EspejarSprite(AnimatedGameSprite sprite, int direction, int lastDirection)
        {
            // Facing right flips the sprite; standing still shows the unflipped frame, so the
            // player faces left when idle.
            if (direction > 0) sprite.Effect = SpriteEffects.FlipHorizontally;
            else sprite.Effect = SpriteEffects.None;
        }

        private void GestionaInmune(RenderContext renderContext, AnimatedGameSprite sprite)
        {
            // Hits are not checked while immune, so one contact costs only one hit until the timer
            // runs out.
            if (!IsInmune)
            {
                // Colision con una Burbuja
                if (GameVariables.burbujaMgr.CompruebaColisionConJugador(this.CollisionBox))
                {
                    // _________ Gestion de la Inmunidad 
                    IsInmune = true;
                    inmuneTimer.Resume();
                    // Half transparency shows that the player is immune.
                    sprite.Alpha = .5f;
                }
            }
            else
            {
                // The timer only advances while immune, and Reset readies it for the next hit.
                inmuneTimer.Update(renderContext);
                if (inmuneTimer.TimeOver)
                {
                    IsInmune = false;
                    inmuneTimer.Reset();
                    sprite.Alpha = 1;
                }
            }
        }
    }
}
