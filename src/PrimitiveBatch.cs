using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Foosball
{
    /// <summary>
    /// Draws coloured points, lines or triangles in screen pixels. The vertices added between
    /// Begin and End are sent to the device at End, as the primitive type given to Begin.
    /// </summary>
    public class PrimitiveBatch
    {
        readonly GraphicsDevice device;
        readonly BasicEffect basicEffect;
        VertexPositionColor[] vertices = new VertexPositionColor[64];
        int vertexCount;
        PrimitiveType primitiveType;

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
            basicEffect = new BasicEffect(graphicsDevice);
            basicEffect.VertexColorEnabled = true;
        }

        public void Begin(PrimitiveType primitiveType)
        {
            this.primitiveType = primitiveType;
            vertexCount = 0;
            // Pixel coordinates, with y running down the screen as SpriteBatch has it.
            basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 0, 1);
        }

        public void AddVertex(Vector2 vertex, Color color)
        {
            if (vertexCount == vertices.Length)
                Array.Resize(ref vertices, vertices.Length * 2);
            vertices[vertexCount++] = new VertexPositionColor(new Vector3(vertex, 0), color);
        }

        public void End()
        {
            int primitiveCount = primitiveType == PrimitiveType.LineList ? vertexCount / 2
                : primitiveType == PrimitiveType.LineStrip ? vertexCount - 1
                : primitiveType == PrimitiveType.TriangleList ? vertexCount / 3
                : vertexCount - 2;
            if (primitiveCount > 0)
            {
                basicEffect.CurrentTechnique.Passes[0].Apply();
                device.DrawUserPrimitives(primitiveType, vertices, 0, primitiveCount);
            }
            vertexCount = 0;
        }
    }
}
