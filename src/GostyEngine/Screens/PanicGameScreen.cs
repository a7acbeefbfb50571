/*
 * Runs the main play screen. It loads textures, sounds, music and the tile map, and places new
 * bubble and chain managers in GameVariables, where other code reaches them. Each frame it handles
 * Escape and a key that adds score for testing. When lives reach 0 it starts a 5-second countdown,
 * then stores a higher score as the record and goes back to the title. Initialize must run before
 * LoadContent, which fills the lists and loads the player created there. UnloadContent resets
 * lives, score, shots and the game-over flag for the next game.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using GostyCode.MonoGame.InputSystems;
using GostyCode.MonoGame.TextSystem2D;
using GostyCode.MonoGame.Runtime;
using GostyCode.MonoGame.Tilemap2D;
using SuperMadoPaf.GostyEngine.Managers;
using SuperMadoPaf.GostyEngine.Characters;
using SuperMadoPaf.GostyEngine.Utils;
using SuperMadoPaf.GostyEngine.GlobalZone;

namespace SuperMadoPaf.GostyEngine.Screens
{
    public class PanicGameScreen : GameScreen
    {

        private SpriteFont normalFont;

        private WriteSpriteFont marcadorWriter;
        private WriteSpriteFont gameOverWriter;

        private TmxRenderer stagerMapper;
        /// <summary>
        /// Textures by their pathList index: 0 bubble, 1 chain, 2 player, 3 tileset; LoadContent
        /// hands them out by these numbers.
        /// </summary>
        private List<Texture2D> graphicsList;
        private string[] pathList;
        /// <summary>
        /// Static so the managers can play sounds by index (0 shot, 1 bubble hit); each Initialize
        /// replaces it with a new empty list.
        /// </summary>
        public static List<SoundEffect> soundList;
        private string[] soundPath;
        private Song stageTheme;

        private MadotsukiShooter player;

        /// <summary>
        /// Paused in LoadContent and resumed only when the game ends.
        /// </summary>
        private GameTimer gameOverTimer;
        /// <summary>
        /// Static, and set back to false in UnloadContent; while it is true, Escape is ignored.
        /// </summary>
        public static bool IsGameOver = false;


        public override void Initialize()
        {
            // The bubble data must exist before LoadContent builds BurbujasManager, whose
            // constructor reads GameVariables.datosBurbuja.
            GameVariables.SetearBurbujaData();

            pathList = new string[]
            {
                "Sprite/burbuja_normal",
                "Sprite/cadena_ninja",
                "Sprite/Madotsuki",
                "Tileset/TilesetDream"
            };
            graphicsList = new List<Texture2D>();

            soundPath = new string[]
            {
                "Sound/Disparo",
                "Sound/KillBubble"
            };

            soundList = new List<SoundEffect>();

            player = new MadotsukiShooter();
            player.Initialize();

        }


        public override void LoadContent(ContentManager Content)
        {
            base.LoadContent(Content);

            // Created and then paused, so it counts only after Update sees zero lives.
            gameOverTimer = new GameTimer(5);
            gameOverTimer.Pause();

            normalFont = Content.Load<SpriteFont>("Font/NormalFont");
            marcadorWriter = new WriteSpriteFont(normalFont, Vector2.Zero, WriteSpriteFont.TextAlignment.TopLeft, "");
            gameOverWriter = new WriteSpriteFont(normalFont, new Vector2(MyGame1.ScreenSize.X / 2, MyGame1.ScreenSize.Y / 2), WriteSpriteFont.TextAlignment.Center, "GAME OVER");

            // The order of pathList sets the indices that LoadContent uses below.
            for (int i = 0; i < pathList.Length; i++)
            {
                graphicsList.Add(Content.Load<Texture2D>(pathList[i]));
            }

            for (int i = 0; i < soundPath.Length; i++)
            {
                soundList.Add(Content.Load<SoundEffect>(soundPath[i]));
            }

            stageTheme = Content.Load<Song>("Music/SuperMadoPafTheme_v0.00");
            MediaPlayer.Play(stageTheme);
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 0.6f;

            player.LoadObject(graphicsList[2]);
            // New managers replace any left in GameVariables from an earlier game.
            GameVariables.burbujaMgr = new BurbujasManager(graphicsList[0]);
            GameVariables.cadenaMgr = new CadenasManager(graphicsList[1]);

            stagerMapper = new TmxRenderer("Asset/Maps/SuperMadoPafStage.tmx", graphicsList[3]);
        }

        public override void UnloadContent()
        {
            // GameVariables outlives this screen, so the shared counters are reset here for the
            // next game.
            GameVariables.vidas = 3;
            GameVariables.puntos = 0;
            GameVariables.cadenaMgr.DescargarDisparos();
            MediaPlayer.Stop();
            IsGameOver = false;

            base.UnloadContent();
        }

        public override void Update(RenderContext renderContext)
        {
            // Escape leaves only while play is running; after game over the countdown decides when
            // to leave.
            if (InputSystem.KeyWasPressed(Keys.Escape) && IsGameOver == false)
            {
                ScreenManager.Instance.AddScreen(new TitleScreen());
            }

            if (InputSystem.KeyDown(Keys.W)) // Para pruebas.
            {
                GameVariables.puntos++;
            }

            // The IsGameOver guard makes this block run once per game: in that frame the flag is
            // set and the countdown is resumed.
            if(GameVariables.vidas == 0 && IsGameOver == false)
            {
                IsGameOver = true;
                gameOverTimer.Resume();
            }

            if (IsGameOver)
            {
                // TimeOver is checked before the timer updates this frame.
                if (gameOverTimer.TimeOver)
                {
                    
                    // Keeps the larger value; for example, a score of 1200 against a record of 900
                    // makes the record 1200.
                    if (GameVariables.puntos > GameVariables.record)
                    {
                        GameVariables.record = GameVariables.puntos;
                    }

                    ScreenManager.Instance.AddScreen(new TitleScreen());
                }
            }

            // The player, bubbles and chains keep updating during the game-over countdown.
            gameOverTimer.Update(renderContext);
            player.Update(renderContext);
            GameVariables.burbujaMgr.Update(renderContext);
            GameVariables.cadenaMgr.Update(renderContext);
        }

        public override void Draw(RenderContext renderContext)
        {
            GraphicsDevice graphicsDevice = ScreenManager.Instance.MainGame.GraphicsDevice;
            SpriteBatch spriteBatch = renderContext.SpriteBatch;

            graphicsDevice.Clear(Color.CornflowerBlue);

            // The map, score text and game-over text share this batch; with BackToFront sorting,
            // the score's depth of 0.1 orders it against the map.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, SamplerState.PointClamp, DepthStencilState.Default, null, null, null);

            // Dibujar mapa.
            stagerMapper.Draw(renderContext, 0);

            marcadorWriter.TextDepth = 0.1f;
            // {0:000000} pads the number to six digits, so a score of 42 shows as 000042.
            marcadorWriter.WriteText(new Vector2(10, MyGame1.ScreenSize.Y - 20), WriteSpriteFont.TextAlignment.BottomLeft,
                "Score: " + string.Format("{0:000000}", GameVariables.puntos) + "\n\nRecord: " + string.Format("{0:000000}", GameVariables.record), renderContext);
            marcadorWriter.WriteText(new Vector2(MyGame1.ScreenSize.X-10, MyGame1.ScreenSize.Y - 20), WriteSpriteFont.TextAlignment.BottomRight,
                "Lifes = " + GameVariables.vidas, renderContext);

            if (IsGameOver)
            {
                gameOverWriter.FontColor = Color.Red;
                gameOverWriter.Draw(renderContext);
            }

            spriteBatch.End();

            // The managers and the player draw after End, outside the batch above.
            GameVariables.burbujaMgr.Draw(renderContext);
            GameVariables.cadenaMgr.Draw(renderContext);
            player.Draw(renderContext);
        }
    }
}
