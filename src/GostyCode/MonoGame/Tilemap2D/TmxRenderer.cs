using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GostyCode.MonoGame.Runtime;

namespace GostyCode.MonoGame.Tilemap2D
{
    /// <summary>
    /// Lee un mapa de Tiled (.tmx, capas en CSV) y dibuja sus capas con un tileset.
    /// </summary>
    public class TmxRenderer
    {
        private Texture2D tileset;
        private int mapWidth;
        private int tileWidth;
        private int tileHeight;
        private int firstGid;
        private List<int[]> layers = new List<int[]>();

        /// <summary>
        /// Abre el mapa junto al programa, como MonoGame abre sus ficheros.
        /// </summary>
        public TmxRenderer(string path, Texture2D tileset)
        {
            this.tileset = tileset;

            XElement map;
            using (Stream stream = TitleContainer.OpenStream(path))
            {
                map = XDocument.Load(stream).Root;
            }

            mapWidth = (int)map.Attribute("width");
            tileWidth = (int)map.Attribute("tilewidth");
            tileHeight = (int)map.Attribute("tileheight");
            firstGid = (int)map.Element("tileset").Attribute("firstgid");

            foreach (XElement layer in map.Elements("layer"))
            {
                layers.Add(layer.Element("data").Value.Split(',').Select(cell => int.Parse(cell)).ToArray());
            }
        }

        /// <summary>
        /// Dibuja los tiles de la capa dentro del Begin/End de quien llama, al fondo (profundidad 1).
        /// </summary>
        public void Draw(RenderContext renderContext, int layer)
        {
            int columns = tileset.Width / tileWidth;
            int[] tiles = layers[layer];
            for (int i = 0; i < tiles.Length; i++)
            {
                // El 0 es una celda vacia.
                if (tiles[i] == 0)
                {
                    continue;
                }

                int tile = tiles[i] - firstGid;
                Rectangle source = new Rectangle(tile % columns * tileWidth, tile / columns * tileHeight, tileWidth, tileHeight);
                Vector2 position = new Vector2(i % mapWidth * tileWidth, i / mapWidth * tileHeight);
                renderContext.SpriteBatch.Draw(tileset, position, source, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
