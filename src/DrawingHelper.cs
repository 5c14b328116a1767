using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Foosball.DrawingSystem
{
    /// <summary>
    /// Makes the plain textures of the physical objects. A texture is exactly the size asked for,
    /// so the physics shapes can take their sizes from it.
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// A filled circle, radius * 2 pixels across, with a one-pixel border; the corners are
        /// transparent.
        /// </summary>
        public static Texture2D CreateCircleTexture(GraphicsDevice graphicsDevice, int radius, Color color, Color borderColor)
        {
            int diameter = radius * 2;
            Color[] data = new Color[diameter * diameter];
            for (int y = 0; y < diameter; y++)
            {
                for (int x = 0; x < diameter; x++)
                {
                    float distance = Vector2.Distance(new Vector2(x + 0.5f, y + 0.5f), new Vector2(radius, radius));
                    if (distance > radius)
                        data[y * diameter + x] = Color.Transparent;
                    else if (distance > radius - 1)
                        data[y * diameter + x] = borderColor;
                    else
                        data[y * diameter + x] = color;
                }
            }
            Texture2D texture = new Texture2D(graphicsDevice, diameter, diameter);
            texture.SetData(data);
            return texture;
        }

        /// <summary>A filled rectangle with a one-pixel border.</summary>
        public static Texture2D CreateRectangleTexture(GraphicsDevice graphicsDevice, int width, int height, Color color, Color borderColor)
        {
            Color[] data = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    bool border = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                    data[y * width + x] = border ? borderColor : color;
                }
            }
            Texture2D texture = new Texture2D(graphicsDevice, width, height);
            texture.SetData(data);
            return texture;
        }
    }
}
