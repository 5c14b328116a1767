/*
 * Loads the game's fonts and textures, computing center origins for the sprites that need them. It
 * then calls LoadGamePhysics and uses the resulting ball body and table rectangle to place the 3D
 * sound emitter and listener and to reset both balls. The game starts on the splash screen with
 * default menu values. UnloadContent clears the physics simulator.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace Foosball
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            font1 = Content.Load<SpriteFont>("font1");
            font2 = Content.Load<SpriteFont>("font2");
            font3 = Content.Load<SpriteFont>("font3");
            font4 = Content.Load<SpriteFont>("font4");
            font5 = Content.Load<SpriteFont>("font5");
            font6 = Content.Load<SpriteFont>("font6");
            font7 = Content.Load<SpriteFont>("font7");
            font8 = Content.Load<SpriteFont>("font8");

            // Load in game textures
            daltetec = Content.Load<Texture2D>(@"Images\SBS1");
            // The origin is half the width and half the height using integer division, so odd
            // sizes round down; a 101x51 texture gives (50, 25).
            daltetecO = new Vector2(daltetec.Width / 2, daltetec.Height / 2);

            table = Content.Load<Texture2D>(@"Images\table1");
            tableBackground = Content.Load<Texture2D>(@"Images\tableBackgroundWood1");
            tableLines = Content.Load<Texture2D>(@"Images\tableLines");
            ball = Content.Load<Texture2D>(@"Images\bwball");
            ball2 = Content.Load<Texture2D>(@"Images\bwball");
            controlsPlayer = Content.Load<Texture2D>(@"Images\PlayerControls200H");
            controlsPlayerO = new Vector2(controlsPlayer.Width / 2, controlsPlayer.Height / 2);
            controlsPlayerPractice = Content.Load<Texture2D>(@"Images\PlayerControlsPractice150H");
            controlsPlayerPracticeO = new Vector2(controlsPlayerPractice.Width / 2, controlsPlayerPractice.Height / 2);
            controlsPlayerServe = Content.Load<Texture2D>(@"Images\PlayerControlsServe100H");
            controlsPlayerServeO = new Vector2(controlsPlayerServe.Width / 2, controlsPlayerServe.Height / 2);
            controlsButtonDPad = Content.Load<Texture2D>(@"Images\xboxControllerDPad");
            controlsButtonDPadO = new Vector2(controlsButtonDPad.Width / 2, controlsButtonDPad.Height / 2);
            controlsButtonA = Content.Load<Texture2D>(@"Images\xboxControllerButtonA");
            controlsButtonAO = new Vector2(controlsButtonA.Width / 2, controlsButtonA.Height / 2);
            controlsButtonB = Content.Load<Texture2D>(@"Images\xboxControllerButtonB");
            controlsButtonBO = new Vector2(controlsButtonB.Width / 2, controlsButtonB.Height / 2);

            // Load in table background textures
            wood1 = Content.Load<Texture2D>(@"Images\tableBackgroundWood1");
            wood2 = Content.Load<Texture2D>(@"Images\tableBackgroundWood2");
            plank1 = Content.Load<Texture2D>(@"Images\tableBackgroundPlank1");
            plank2 = Content.Load<Texture2D>(@"Images\tableBackgroundPlank2");
            sand1 = Content.Load<Texture2D>(@"Images\tableBackgroundSand1");
            sand2 = Content.Load<Texture2D>(@"Images\tableBackgroundSand2");
            marble1 = Content.Load<Texture2D>(@"Images\tableBackgroundMarble1");
            marble2 = Content.Load<Texture2D>(@"Images\tableBackgroundMarble2");
            ice1 = Content.Load<Texture2D>(@"Images\tableBackgroundIce1");
            ice2 = Content.Load<Texture2D>(@"Images\tableBackgroundIce2");
            water1 = Content.Load<Texture2D>(@"Images\tableBackgroundWater1");
            water2 = Content.Load<Texture2D>(@"Images\tableBackgroundWater2");
            bubble = Content.Load<Texture2D>(@"Images\tableBackgroundBubble");
            pebble = Content.Load<Texture2D>(@"Images\tableBackgroundPebble");


            // This must run before the audio and ball setup below, because those lines read
            // ballBody, ball2Body and tableRect.
            LoadGamePhysics();

            // The emitter follows only the ball's X. The listener sits at the table's horizontal
            // center, 100 units back on Z, so the sound's 3D placement depends on how far the ball
            // is left or right of center. With a table left of 100 and width 600, the listener X
            // is 400.
            emitter1.Position = new Vector3(ballBody.Position.X, 0, 0);
            listener1.Position = new Vector3(tableRect.Width / 2 + tableRect.Left, 0, -100);
            ballRollSlow.Apply3D(listener1, emitter1);
            // The pitch variable is set only after Apply3D has bound the cue to the listener and
            // emitter.
            ballRollSlow.SetVariable("Pitch", 150);


            // gameMode is a string state that the rest of the game checks to choose what to update
            // and draw.
            gameMode = "splashScreen";

            // Set some default values for the menu selections
            menuSelection = 1;
            fMenuSelection = 1.9f;
            lastMenuClickTime = TimeSpan.Zero;

            ballBody.LinearVelocity = Vector2.Zero;
            // Dynamics are reset before the position is set, so the ball starts at rest in its new
            // place.
            ballBody.ResetDynamics();
            // The ball is centered horizontally and rests half its texture height above the table
            // bottom. With a left of 100, width 600, bottom 500 and a 20-pixel texture, it lands
            // at (400, 490).
            ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - (ballTexture.Height / 2));

            ball2Body.LinearVelocity = Vector2.Zero;
            // bottom - height / 1.2 puts the second ball one sixth of the table height below the
            // top; a bottom of 500 and height of 360 give Y = 200.
            ball2Body.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - (tableRect.Height / 1.2f));
            // The second ball starts disabled, so it takes no part in the simulation.
            ball2Body.Enabled = false;

            IsTrialMode = true;
        }

        protected override void UnloadContent()
        {
            // Clears the shared PhysicsSimulator when content is unloaded.
            PhysicsSimulator.Clear();
        }
    }
}
