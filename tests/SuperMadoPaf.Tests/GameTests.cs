using Microsoft.Xna.Framework.Input;
using SuperMadoPaf.GostyEngine.Screens;
using Xunit;

namespace SuperMadoPaf.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartsInA640x480WindowOnTheInfoScreen()
        {
            TestGame.Play(game =>
            {
                Assert.Equal("Super Mado Paf!!", game.Window.Title);
                Assert.Equal(640, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(480, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.IsType<SplashScreen>(game.Screen);
            });
        }
    }
}
