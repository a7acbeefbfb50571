using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.ScreenModeManager
{
    /// <summary>
    /// Cambia entre pantalla completa y ventana.
    /// </summary>
    public class VideoModeManager
    {
        /// <summary>
        /// Alterna el modo a traves del GraphicsDeviceManager del contexto.
        /// </summary>
        public void ChangeScreenMode(RenderContext renderContext)
        {
            renderContext.GraphicsDeviceManager.ToggleFullScreen();
        }
    }
}
