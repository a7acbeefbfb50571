using Microsoft.Xna.Framework.Input;

namespace GostyCode.MonoGame.InputSystems
{
    /// <summary>
    /// Estado del teclado, leido una vez por frame.
    /// </summary>
    public static class InputSystem
    {
        private static KeyboardState currentKeyboard;
        private static KeyboardState previousKeyboard;

        /// <summary>
        /// Lee el teclado; el estado anterior queda guardado para saber que teclas acaban de bajar.
        /// </summary>
        public static void Update()
        {
            previousKeyboard = currentKeyboard;
            currentKeyboard = Keyboard.GetState();
        }

        /// <summary>
        /// La tecla esta pulsada en este frame.
        /// </summary>
        public static bool KeyDown(Keys key)
        {
            return currentKeyboard.IsKeyDown(key);
        }

        /// <summary>
        /// La tecla ha bajado en este frame: cierto solo en el primer frame de cada pulsacion.
        /// </summary>
        public static bool KeyWasPressed(Keys key)
        {
            return currentKeyboard.IsKeyDown(key) && previousKeyboard.IsKeyUp(key);
        }
    }
}
