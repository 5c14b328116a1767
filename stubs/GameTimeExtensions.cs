// Stand-in for XNA 3.1's GameTime.TotalRealTime, which MonoGame lacks: XNA 4 folded it into
// TotalGameTime, so the game's own reads of TotalRealTime are answered from there.
using System;

namespace Microsoft.Xna.Framework
{
    public static class GameTimeExtensions
    {
        extension(GameTime gameTime)
        {
            public TimeSpan TotalRealTime => gameTime.TotalGameTime;
        }
    }
}
