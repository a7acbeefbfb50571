/*
 * Keeps the list of live bubbles, updates and draws each one, and adds a new largest bubble
 * whenever an 8-second timer runs out. When a chain's box hits a bubble, the first overlapping
 * bubble in list order is scored and removed. Unless it is already the smallest size, two bubbles
 * of the next smaller size replace it, moving in opposite directions. All bubbles share the
 * texture given to the constructor, and each size's data is read from GameVariables.datosBurbuja
 * using a TamanyoBurbuja index.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Runtime;
using SuperMadoPaf.GostyEngine.Characters;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Utils;
using SuperMadoPaf.GostyEngine.Screens;

namespace SuperMadoPaf.GostyEngine.Managers
{
    /// <summary>
    /// Gestionador de los objetos burbuja existentes en el juego.
    /// </summary>
    public class BurbujasManager
    {
        /// <summary>
        /// Live bubbles in creation order; both collision checks scan it front to back, so an
        /// earlier bubble wins when several overlap.
        /// </summary>
        public List<Burbuja> EnEstadoActivo;
        private Texture2D mainTexture;
        /// <summary>
        /// Holds the size index last chosen by DivideBurbuja for the two child bubbles; it starts
        /// at 0.
        /// </summary>
        private int indexDivide = 0;

        
        /// <summary>
        /// Spawn countdown; a new GameTimer is not paused, so it starts counting as soon as the
        /// manager is built.
        /// </summary>
        private GameTimer generaTimer;

        public BurbujasManager(Texture2D texture)
        {
            mainTexture = texture;
            EnEstadoActivo = new List<Burbuja>();

            // The manager begins with one largest bubble at (80, 80) moving in direction 1.
            CreaBurbuja(1, new Vector2(80), GameVariables.datosBurbuja[(int)TamanyoBurbuja.Burbuja100]);

            generaTimer = new GameTimer(8);
        }

        /// <summary>
        /// Actualiza todas las burbujas existentes.
        /// </summary>
        /// <param name="renderContext"></param>
        public void Update(RenderContext renderContext)
        {
            // Count is read on each pass, so the loop covers whatever the list holds at that
            // moment.
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Burbuja burbuja = EnEstadoActivo[i];
                burbuja.Update(renderContext);
            }

            // Spawning runs after the existing bubbles update, so a bubble added in this frame
            // first moves in the next frame.
            GeneraBurbuja(renderContext);
        }

        /// <summary>
        /// Dibuja todas las burbujas existentes.
        /// </summary>
        /// <param name="renderContext"></param>
        public void Draw(RenderContext renderContext)
        {
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Burbuja burbuja = EnEstadoActivo[i];
                burbuja.Draw(renderContext);
            }
        }

        /// <summary>
        /// Crea una nueva burbuja.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="newPosition"></param>
        /// <param name="newData"></param>
        public void CreaBurbuja(int direction, Vector2 newPosition, GlobalZone.StructBox.BurbujaData newData)
        {
            // Initialize and LoadObject with the shared texture run before the bubble joins the
            // list, so it is ready for the next Update and Draw.
            Burbuja nuevaBurbuja = new Burbuja(newPosition, newData, direction);
            nuevaBurbuja.Initialize();
            nuevaBurbuja.LoadObject(mainTexture);
            EnEstadoActivo.Add(nuevaBurbuja);
        }

        /// <summary>
        /// Divide la burbuja.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oldPosition"></param>
        /// <param name="oldData"></param>
        private void DivideBurbuja(int index, Vector2 oldPosition, GlobalZone.StructBox.BurbujaData oldData)
        {
            // The hit bubble is removed at the index where the caller found it, before any
            // children are appended at the end.
            EnEstadoActivo.RemoveAt(index);

            // Size 25 is the smallest, so it is removed and nothing replaces it.
            if (oldData.Tamanyo > 25)
            {
                switch (oldData.Tamanyo)
                {
                    case 100:
                        // Example: a bubble of size 100 becomes two bubbles of size 75, a 75
                        // becomes two 50s, and a 50 becomes two 25s.
                        indexDivide = (int)TamanyoBurbuja.Burbuja75;
                        break;
                    case 75:
                        indexDivide = (int)TamanyoBurbuja.Burbuja50;
                        break;
                    case 50:
                        indexDivide = (int)TamanyoBurbuja.Burbuja25;
                        break;
                }

                // Both children start at the parent's position, and directions -1 and 1 send them
                // apart.
                CreaBurbuja(-1, oldPosition, GameVariables.datosBurbuja[indexDivide]);
                CreaBurbuja(1, oldPosition, GameVariables.datosBurbuja[indexDivide]);
            }

        }


        /// <summary>
        /// Comprueba colisión con la cadena.
        /// </summary>
        /// <param name="otherCollisionBox"></param>
        /// <returns></returns>
        public bool CompruebaColisionConCadena(Rectangle otherCollisionBox)
        {
            // At most one bubble is hit per call, because the method returns right after the split
            // has changed the list.
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Burbuja miBurbuja = EnEstadoActivo[i];
                if (miBurbuja.CollisionBox.Intersects(otherCollisionBox))
                {
                    // The bubble's points are added before the split removes it from the list.
                    GameVariables.puntos += miBurbuja.DataBurbuja.Puntos;
                    // soundList is the static list filled by PanicGameScreen.LoadContent; index 1
                    // is the second sound it loads.
                    PanicGameScreen.soundList[1].Play();
                    DivideBurbuja(i, miBurbuja.Sprite.Position, miBurbuja.DataBurbuja);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Comprueba colisión con el jugador.
        /// </summary>
        /// <param name="otherCollisionBox"></param>
        /// <returns></returns>
        public bool CompruebaColisionConJugador(Rectangle otherCollisionBox)
        {
            // Stops at the first overlap, so one call costs at most one life however many bubbles
            // touch the box; the bubble stays in the list.
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Burbuja miBurbuja = EnEstadoActivo[i];
                if (miBurbuja.CollisionBox.Intersects(otherCollisionBox))
                {
                    GameVariables.vidas -= 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Actualiza el temporizador y añade burbujas automáticamente.
        /// </summary>
        /// <param name="renderContext"></param>
        private bool GeneraBurbuja(RenderContext renderContext)
        {
            // The timer advances before the check, so expiry is noticed in the same frame that
            // TimeOver becomes true.
            generaTimer.Update(renderContext);
            if(generaTimer.TimeOver)
            {
                CreaBurbuja(1, new Vector2(80, 80), GameVariables.datosBurbuja[(int)TamanyoBurbuja.Burbuja100]);

                // Reset reloads the 8 seconds but leaves the timer stopped, so Resume must follow
                // or no more bubbles would spawn.
                generaTimer.Reset();
                generaTimer.Resume(); // Lo volvemos a iniciar.

                // Returns whether a bubble was added this frame; Update does not use the result.
                return true;
            }
            else { return false; }
        }
    }
}
