using System;

namespace SuperMadoPaf
{
    /// <summary>
    /// The main class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The using block disposes the game, and with it the graphics device, when Run
            // returns.
            using (var game = new MyGame1())
                game.Run();
        }
    }
}
