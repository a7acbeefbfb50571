/*
 * Tracks the chain shots in flight and caps how many exist at once, using
 * GameVariables.disparosLlevados against disparosMaximos. DisparaUna adds a chain and raises the
 * count. Update drops chains whose IsActive is false and lowers it. DescargarDisparos empties the
 * list and zeroes the count. These steps are paired so the shared count keeps matching the list
 * length.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GostyCode.MonoGame.Runtime;
using GostyCode.MonoGame.InputSystems;
using SuperMadoPaf.GostyEngine.GlobalZone;
using SuperMadoPaf.GostyEngine.Characters;
using SuperMadoPaf.GostyEngine.Screens;

namespace SuperMadoPaf.GostyEngine.Managers
{
    /// <summary>
    /// Gestionador de los disparos de cadena.
    /// </summary>
    public class CadenasManager
    {
        public List<Cadena> EnEstadoActivo;
        private Texture2D mainTexture;
        public CadenasManager(Texture2D texture)
        {
            EnEstadoActivo = new List<Cadena>();
            mainTexture = texture;
        }

        /// <summary>
        /// Actualiza la posición de las cadenas que haya disparadas.
        /// </summary>
        /// <param name="renderContext"></param>
        public void Update(RenderContext renderContext)
        {
            // When a chain is removed, i-- keeps the next entry, which shifts down into slot i,
            // from being skipped.
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Cadena miCadena = EnEstadoActivo[i];
                miCadena.Update(renderContext);

                if (!miCadena.IsActive)
                {
                    EnEstadoActivo.Remove(miCadena);
                    GameVariables.disparosLlevados -= 1;
                    i--;
                }
            }
        }

        /// <summary>
        /// Dibuja las cadenas que haya disparadas.
        /// </summary>
        /// <param name="renderContext"></param>
        public void Draw(RenderContext renderContext)
        {
            for (int i = 0; i < EnEstadoActivo.Count; i++)
            {
                Cadena miCadena = EnEstadoActivo[i];
                miCadena.Draw(renderContext);
            }
        }

        /// <summary>
        /// Dispara una cadena desde la posición x con la velocidad dada.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="velocity"></param>
        /// <returns></returns>
        public bool DisparaUna(float x, float velocity)
        {
            // Example: with a maximum of 2 and two chains in flight, the call returns false and
            // plays nothing until Update drops an inactive chain.
            if (GameVariables.disparosLlevados < GameVariables.disparosMaximos)
            {
                GameVariables.disparosLlevados += 1;
                Cadena newCadena = new Cadena(x, velocity);
                newCadena.Initialize();
                newCadena.LoadObject(mainTexture);
                EnEstadoActivo.Add(newCadena);

                // Sound 0 is the first entry PanicGameScreen loads; it plays only when a chain is
                // really created.
                PanicGameScreen.soundList[0].Play();
                return true;
            }
            else
            {
                return false;
            }
            
        }

        public void DescargarDisparos()
        {
            // Clearing bypasses the per-chain decrements in Update, so the counter is set to 0
            // directly.
            EnEstadoActivo.Clear();
            GameVariables.disparosLlevados = 0;
        }
    }
}
