// Stand-in for the controllers (a device). The game's GamePad.GetState calls bind to this class
// before MonoGame's. A connected controller gives MonoGame's real state. Otherwise pad One is
// read from the keyboard (the key map is in the README) and reports connected, and pads Two to
// Four report disconnected, unless a test has set that pad's state.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Foosball
{
    public static class GamePad
    {
        static readonly GamePadState?[] setStates = new GamePadState?[4];

        /// <summary>Makes a pad report this state (null: back to the keyboard or disconnected).
        /// Only tests call it.</summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState? state)
        {
            setStates[(int)playerIndex] = state;
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState real = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (real.IsConnected)
                return real;
            if (setStates[(int)playerIndex].HasValue)
                return setStates[(int)playerIndex].Value;
            if (playerIndex == PlayerIndex.One)
                return FromKeyboard(Keyboard.GetState());
            return real;
        }

        static GamePadState FromKeyboard(KeyboardState keys)
        {
            Buttons buttons = 0;
            if (keys.IsKeyDown(Keys.Enter)) buttons |= Buttons.A;
            if (keys.IsKeyDown(Keys.Escape)) buttons |= Buttons.B;
            if (keys.IsKeyDown(Keys.X)) buttons |= Buttons.X;
            if (keys.IsKeyDown(Keys.Y)) buttons |= Buttons.Y;
            if (keys.IsKeyDown(Keys.Space)) buttons |= Buttons.Start;
            if (keys.IsKeyDown(Keys.R)) buttons |= Buttons.RightShoulder;
            if (keys.IsKeyDown(Keys.Up)) buttons |= Buttons.DPadUp;
            if (keys.IsKeyDown(Keys.Down)) buttons |= Buttons.DPadDown;
            if (keys.IsKeyDown(Keys.Left)) buttons |= Buttons.DPadLeft;
            if (keys.IsKeyDown(Keys.Right)) buttons |= Buttons.DPadRight;

            Vector2 left = new Vector2(Axis(keys, Keys.D, Keys.A), Axis(keys, Keys.W, Keys.S));
            Vector2 right = new Vector2(Axis(keys, Keys.L, Keys.J), Axis(keys, Keys.I, Keys.K));
            float leftTrigger = keys.IsKeyDown(Keys.Q) ? 1f : 0f;
            float rightTrigger = keys.IsKeyDown(Keys.E) ? 1f : 0f;

            return new GamePadState(left, right, leftTrigger, rightTrigger, buttons);
        }

        static float Axis(KeyboardState keys, Keys positive, Keys negative)
        {
            return (keys.IsKeyDown(positive) ? 1f : 0f) - (keys.IsKeyDown(negative) ? 1f : 0f);
        }
    }
}
