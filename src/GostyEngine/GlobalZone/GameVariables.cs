using Microsoft.Xna.Framework;
using SuperMadoPaf.GostyEngine.Managers;

namespace SuperMadoPaf.GostyEngine.GlobalZone
{
    /// <summary>
    /// Variables desde las que cuelga el juego. Van en una clase estática (config's).
    ///  Variables de la vida de los personajes, de los puntos y de los disparos
    /// </summary>

    // __________________________________________________________________________________ ESTADO DEL JUEGO
    /// <summary>
    /// Config's generales del juego visuales y algunas mas
    /// </summary>
    public static class GameVariables
    {
        public static int vidas = 3;
        public static int puntos = 0;
        public static int record = 0;
        public static int disparosLlevados = 0;
        public const int disparosMaximos = 2;
        /// <summary>
        /// The floor line sits 100 pixels above the bottom of the screen; bubbles bounce off it and
        /// the player stands on it, so changing it moves both.
        /// </summary>
        public static int puntoDelSuelo = (int)MyGame1.ScreenSize.Y - 100;

        // Cadenas
        public static CadenasManager cadenaMgr;

        // Burbujas
        public static BurbujasManager burbujaMgr;

        // Datos en formato de data struct
        public static StructBox.BurbujaData[] datosBurbuja;
        public static void SetearBurbujaData()
        {
            // The array is sized by TotalBurbujas, so every size in the enum needs a
            // SetearStructBurbujaData call here or its entry stays zeroed.
            datosBurbuja = new StructBox.BurbujaData[(int)TamanyoBurbuja.TotalBurbujas];
            SetearStructBurbujaData(TamanyoBurbuja.Burbuja100, 1f, 100, 100);
            // Smaller bubbles give more points: 100, 150, 200 and 250 from largest to smallest,
            // with scale and relative size shrinking by a quarter each step.
            SetearStructBurbujaData(TamanyoBurbuja.Burbuja75, 0.75f, 150, 75);
            SetearStructBurbujaData(TamanyoBurbuja.Burbuja50, 0.5f, 200, 50);
            SetearStructBurbujaData(TamanyoBurbuja.Burbuja25, 0.25f, 250, 25);
        }

        /// <summary>
        /// The enum value is used straight as the array index, so SetearBurbujaData must have built
        /// the array before this runs.
        /// </summary>
        private static void SetearStructBurbujaData(TamanyoBurbuja tamanyoIndex, float escala, int puntos, int tamanyoRelativo)
        {
            datosBurbuja[(int)tamanyoIndex].Escala = escala;
            datosBurbuja[(int)tamanyoIndex].Puntos = puntos;
            datosBurbuja[(int)tamanyoIndex].Tamanyo = tamanyoRelativo;
        }
    }

    public enum PlayerState
    {
        Quieto, Andando, Disparando
    }


    // __________________________________________________________________________________ TAMAÑOS GLOBALES
    /// <summary>
    /// 0: grande 1: doble mediano 2: mediano 3: pequenyo
    /// </summary>
    public enum TamanyoBurbuja
    {
        Burbuja100, // Grande
        Burbuja75, // Primera partición
        Burbuja50, // Segunda partición
        Burbuja25, // Tercera partición
        /// <summary>
        /// TotalBurbujas must stay last, because its value is the count of sizes and sizes the data
        /// array.
        /// </summary>
        TotalBurbujas
    }

    public static class StructBox
    {
        public struct BurbujaData
        {
            public int Tamanyo;
            public Vector2 Diametro;
            public float Escala;
            public int Puntos;
        }
    }

}
