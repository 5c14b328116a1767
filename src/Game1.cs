/*
 * Runs a foosball game as a state machine keyed by the string gameMode. Each frame, Update reads
 * both players' gamepads, calls the handler whose mode names match gameMode, and then updates the
 * smoke trail, colours, frame rate and ball-rolling sound. Draw clears the screen, opens one
 * SpriteBatch, draws the screen that matches gameMode and closes the batch, so every Draw* helper
 * must run inside that Begin/End pair. Handlers move between screens by assigning gameMode, and
 * Update and Draw read the new value. The fields hold the physics bodies and geoms, textures,
 * audio, scores and timers that all these methods share.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
#endregion
namespace Foosball
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region variables
        //Particle stuff
        const float TimeBetweenSmokeTrailPuffs = 0.0f;
        /// <summary>
        /// Index of the gamepad that controls player one. HandleStartMenu sets it to the pad that
        /// pressed Start, and Update reads player1s from it on every frame.
        /// </summary>
        PlayerIndex player1i;
        GamePadState player1s;
        GamePadState player2s;
        /// <summary>
        /// Pad states from the end of the previous Update, kept so the next frame has this frame's
        /// input as its "previous" state.
        /// </summary>
        GamePadState lastPlayer1s;
        GamePadState lastPlayer2s;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        WallHitParticleSystem wallHitFX;
        PlayerHitParticleSystem playerHitFX;
        SmokeTrailParticleSystem smokeTrail;
        /// <summary>
        /// Countdown in seconds used by UpdateSmokeTrail. A puff is added once it drops below zero,
        /// and it is then reset to TimeBetweenSmokeTrailPuffs.
        /// </summary>
        float timeTillPuff = 0f;
        PrimitiveBatch primitiveBatch;
        Vector2 aim;
        TimeSpan lastServeTime = TimeSpan.Zero;
        /// <summary>
        /// Farseer simulator that owns the ball, rod and border bodies declared below.
        /// </summary>
        private PhysicsSimulator PhysicsSimulator;
        // Audio objects
        private AudioEngine audioEngine;
        private SoundBank soundBank;
        private WaveBank waveBank;
        AudioCategory sounds; 
        AudioCategory ballRoll;
        AudioCategory ballRoll2;
        AudioCategory applause;
        Cue ballRollSlow;
        Cue ball2RollSlow;
        Cue ballRollMedium;
        AudioEmitter emitter1;
        AudioListener listener1;
        AudioEmitter emitter2;
        //fonts
        SpriteFont font1;
        SpriteFont font2;
        SpriteFont font3;
        SpriteFont font4;
        SpriteFont font5;
        SpriteFont font6;
        SpriteFont font7;
        SpriteFont font8;
        //Debug stuff
        int _frameCounter = 0;
        int _frameRate = 0;
        //Trial
        bool IsTrialMode = false;
        //Game Modes
        string gameMode = "splashScreen"; //Default starts with splashscreen
        string lastGameMode = "";
        string subGameMode = "";
        int menuSelection = 0;
        /// <summary>
        /// Cursor position as a float, so it can move by fractions each frame. The int cast
        /// truncates toward zero: 2.7 becomes 2, and -0.5 becomes 0.
        /// </summary>
        float fMenuSelection = 0.0f;
        int lastMenuSelection = 0;
        string difficulty = "";
        //Time Stuff
        TimeSpan lastMenuChangeTime = TimeSpan.Zero;
        TimeSpan lastColorChangeTime = TimeSpan.Zero;
        TimeSpan lastGoalTime = TimeSpan.Zero;
        TimeSpan nextServeTime = TimeSpan.Zero;
        string whoWon = "";
        TimeSpan menuClickTime = TimeSpan.Zero;
        TimeSpan lastMenuClickTime = TimeSpan.Zero;
        string debugText = "";
        //Scoring
        int maxPoints = 10;
        int p1Score = 0;
        int p2Score = 0;
        int ballHits = 0;
        TimeSpan lastBallHitTime = TimeSpan.Zero;
        TimeSpan ballHitTime = TimeSpan.Zero;
        TimeSpan timeBetweenBallHit = TimeSpan.Zero;
        int sideHits = 0;
        TimeSpan lastSideHitTime = TimeSpan.Zero;
        TimeSpan sideHitTime = TimeSpan.Zero;
        TimeSpan timeBetweenSideHit = TimeSpan.Zero;
        /// <summary>
        /// Ball speeds from the previous frame. In Update, lastBallSpeed above 150 turns on the
        /// smoke trail.
        /// </summary>
        float lastBallSpeed = 0.0f;
        float lastBall2Speed = 0.0f;
        float ballSpeedAtGoal = 0.0f;
        //Textures
        Texture2D wood1;
        Texture2D wood2;
        Texture2D plank1;
        Texture2D plank2;
        Texture2D marble1;
        Texture2D marble2;
        Texture2D ice1;
        Texture2D ice2;
        Texture2D sand1;
        Texture2D sand2;
        Texture2D water1;
        Texture2D water2;
        Texture2D pebble;
        Texture2D bubble;
        //Splash
        Texture2D daltetec;
        Vector2 daltetecO;
        Color splashColor;
        /// <summary>
        /// TimeSpan.Zero means the splash has not started yet. HandleSplashScreen stores the start
        /// time on its first call and measures the fade from it.
        /// </summary>
        TimeSpan splashStartTime = TimeSpan.Zero;
        //Every Body gets all these things
        //Ball
        Texture2D ball;
        Vector2 ballO;
        Texture2D ball2;
        Vector2 ball2O;
        Texture2D table;
        Texture2D tableBackground;
        Texture2D tableLines;
        Vector2 tableO;
        Texture2D tableTexture;
        Texture2D controlsPlayer;
        Vector2 controlsPlayerO;
        Texture2D controlsPlayerPractice;
        Vector2 controlsPlayerPracticeO;
        Texture2D controlsPlayerServe;
        Vector2 controlsPlayerServeO;
        Texture2D controlsButtonA;
        Vector2 controlsButtonAO;
        Texture2D controlsButtonB;
        Vector2 controlsButtonBO;
        Texture2D controlsButtonDPad;
        Vector2 controlsButtonDPadO;
        Body ballBody;
        Geom ballGeom;
        Vector2 ballOrigin;
        Texture2D ballTexture;
        Body ball2Body;
        Geom ball2Geom;
        Vector2 ball2Origin;
        Texture2D ball2Texture;
        Vector2 maxSwingDist1;
        Vector2 maxSwingDist2;
        //Rods
        Vector2 r1Ao;
        Vector2 r1Bo;
        Vector2 r1Co;
        Body r1ABody;
        Geom r1AGeom;
        Vector2 r1AOrigin;
        Texture2D r1ATexture;
        Body r1BBody;
        Geom r1BGeom;
        Vector2 r1BOrigin;
        Texture2D r1BTexture;
        Body r1CBody;
        Geom r1CGeom;
        Vector2 r1COrigin;
        Texture2D r1CTexture;
        Vector2 r2Ao;
        Vector2 r2Bo;
        Body r2ABody;
        Geom r2AGeom;
        Vector2 r2AOrigin;
        Texture2D r2ATexture;
        Body r2BBody;
        Geom r2BGeom;
        Vector2 r2BOrigin;
        Texture2D r2BTexture;
        Vector2 r4Ao;
        Vector2 r4Bo;
        Vector2 r4Co;
        Body r4ABody;
        Geom r4AGeom;
        Vector2 r4AOrigin;
        Texture2D r4ATexture;
        Body r4BBody;
        Geom r4BGeom;
        Vector2 r4BOrigin;
        Texture2D r4BTexture;
        Body r4CBody;
        Geom r4CGeom;
        Vector2 r4COrigin;
        Texture2D r4CTexture;
        Vector2 r3Ao;
        Vector2 r3Bo;
        Body r3ABody;
        Geom r3AGeom;
        Vector2 r3AOrigin;
        Texture2D r3ATexture;
        Body r3BBody;
        Geom r3BGeom;
        Vector2 r3BOrigin;
        Texture2D r3BTexture;
        Body leftBorderTopBody;
        Geom leftBorderTopGeom;
        Vector2 leftBorderTopOrigin;
        Texture2D leftBorderTopTexture;
        Body leftBorderBottomBody;
        Geom leftBorderBottomGeom;
        Vector2 leftBorderBottomOrigin;
        Texture2D leftBorderBottomTexture;
        Body leftGoalBackBody;
        Geom leftGoalBackGeom;
        Vector2 leftGoalBackOrigin;
        Texture2D leftGoalBackTexture;
        Body topBorderBody;
        Geom topBorderGeom;
        Vector2 topBorderOrigin;
        Texture2D topBorderTexture;
        Body rightBorderTopBody;
        Geom rightBorderTopGeom;
        Vector2 rightBorderTopOrigin;
        Texture2D rightBorderTopTexture;
        Body rightBorderBottomBody;
        Geom rightBorderBottomGeom;
        Vector2 rightBorderBottomOrigin;
        Texture2D rightBorderBottomTexture;
        Body rightGoalBackBody;
        Geom rightGoalBackGeom;
        Vector2 rightGoalBackOrigin;
        Texture2D rightGoalBackTexture;
        Body bottomBorderBody;
        Geom bottomBorderGeom;
        Vector2 bottomBorderOrigin;
        Texture2D bottomBorderTexture;
        Vector2 tableSize;
        Rectangle tableRect;
        #endregion
        #region methods
        private void DrawLine(Vector2 line, Vector2 @where, Color color)
        {
            primitiveBatch.Begin(PrimitiveType.LineList);
            primitiveBatch.AddVertex(@where, color);
            primitiveBatch.AddVertex(@where + line, color);
            primitiveBatch.End();
        }
        protected override void Update(GameTime gameTime)
        {
            // Trial status is read again on every frame, so a purchase made during play takes
            // effect on the next Update.
            IsTrialMode = Guide.IsTrialMode;
            player1s = GamePad.GetState(player1i);
            player2s = GamePad.GetState(player2i);
            //Handle the game menus' state.
            if (gameMode == "splashScreen") { HandleSplashScreen(gameTime);}
            if (gameMode == "startMenuExit") { HandleStartMenuExit(gameTime);}
            if (gameMode == "startMenu") { HandleStartMenu(gameTime); }
            if (gameMode == "mainMenuExit") { HandleMainMenuExit(gameTime); }
            if (gameMode == "mainMenu") {HandleMainMenu(gameTime); }
            if (gameMode == "practiceMenu") { HandlePracticeMenu(gameTime); }
            if (gameMode == "singleplayerMenu") {HandleSingleplayerMenu(gameTime);}
            if (gameMode == "singleplayerCPUMenu") { HandleSingleplayerCPUMenu(gameTime); }
            if (gameMode == "singleplayerScoringMenu") {HandleSingleplayerScoringMenu(gameTime);}
            if (gameMode == "multiplayerStartMenu") { HandleMPStartMenu(gameTime);}
            if (gameMode == "multiplayerMenu") {HandleMultiplayerMenu(gameTime);}
            if (gameMode == "multiplayerScoringMenu") {HandleMultiplayerScoringMenu(gameTime);}
            if (gameMode == "inPracticeGame" || gameMode == "p1PracticeServing") {HandlePracticeGame(gameTime);}
            if (gameMode == "ingamePracticeMenu") {HandleIngamePracticeMenu(gameTime);}
            if (gameMode == "inSingleplayerGame" || gameMode == "p1SingleplayerServing" || gameMode == "p2SingleplayerServing") {HandleSingleplayerGame(gameTime); }
            if (gameMode == "ingameSingleplayerMenu") { HandleIngameSingleplayerMenu(gameTime); }
            if (gameMode == "singleplayerWinMenu") { HandleSingleplayerWinMenu(gameTime); }
            if (gameMode == "inMultiplayerGame" || gameMode == "p1MultiplayerServing" || gameMode == "p2MultiplayerServing") {HandleMultiplayerGame(gameTime); }
            if (gameMode == "ingameMultiplayerMenu") { HandleIngameMultiplayerMenu(gameTime); }
            if (gameMode == "multiplayerWinMenu") { HandleMultiplayerWinMenu(gameTime); }
            if (gameMode == "inCPUGame" || gameMode == "p1CPUServing" || gameMode == "p2CPUServing") { HandleCPUGame(gameTime);}
            if (gameMode == "CPUMenu") { HandleCPUMenu(gameTime); }
            if (gameMode == "ingameCPUMenu") { HandleIngameCPUMenu(gameTime); }
            if (gameMode == "CPUWinMenu") { HandleCPUWinMenu(gameTime); }

            // The trail shows only when the ball moved faster than 150 on the previous frame and
            // no mode containing "Menu" is active. This covers the pause and win menus as well as
            // the title screens.
            if (lastBallSpeed > 150 && gameMode.Contains("Menu") == false) {
                float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
                this.UpdateSmokeTrail(dt);
            }

            ChangeColors(gameTime);

            // The states are stored after every handler has run, so during this frame's handlers
            // lastPlayer1s and lastPlayer2s still hold the previous frame's input.
            lastPlayer1s = player1s;
            lastPlayer2s = player2s;
            UpdateFPS(gameTime);
            UpdateBallRollingSound();

            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime)
        {
            // Dark navy backdrop: red 0, green 0, blue 20.
            Color bgColor = new Color((byte)0, (byte)0, (byte)20);
            GraphicsDevice.Clear(bgColor);
            // Counts frames drawn. The rate is shown with four digits, so 60 becomes "0060 fps".
            _frameCounter++;
            debugText = _frameRate.ToString("0000") + " fps\n";
            //Begin
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            //Draw MenuStuff
            if (gameMode == "splashScreen") { DrawSplashScreen(); }
            if (gameMode == "startMenuExit") { DrawStartMenuExit();}
            if (gameMode == "startMenu") { DrawStartMenu(); }

            if (gameMode == "mainMenuExit") { DrawMainMenuExit(); }
            if (gameMode == "mainMenu") { DrawMainMenu(); }
            if (gameMode == "practiceMenu") { DrawPracticeMenu(); }
            if (gameMode == "singleplayerMenu") { DrawSingleplayerMenu(); }
            if (gameMode == "singleplayerCPUMenu") { DrawSingleplayerCPUMenu(); }
            if (gameMode == "singleplayerScoringMenu") { DrawSingleplayerScoringMenu(); }
            if (gameMode == "multiplayerStartMenu") { DrawMPStartMenu(); }
            if (gameMode == "multiplayerMenu") { DrawMultiplayerMenu(); }
            if (gameMode == "multiplayerScoringMenu") { DrawMultiplayerScoringMenu(); }
            if (gameMode == "CPUMenu") { DrawCPUMenu(); }
            //Draw GameStuff
            if (gameMode == "inPracticeGame" || gameMode == "p1PracticeServing") { DrawPracticeGame(); }
            if (gameMode == "ingamePracticeMenu") { DrawIngamePracticeMenu(); }
            if (gameMode == "inSingleplayerGame" || gameMode == "p1SingleplayerServing" || gameMode == "p2SingleplayerServing")
            {
                // The game screen is drawn only when subGameMode names one of its two variants.
                // Any other value leaves the table blank while HandleSingleplayerGame keeps
                // running.
                if (subGameMode == "proSingleplayer" || subGameMode == "normalSingleplayer")
                { DrawSingleplayerGame(); }
            }
            if (gameMode == "ingameSingleplayerMenu") { DrawIngameSingleplayerMenu(); }
            if (gameMode == "singleplayerWinMenu") { DrawSingleplayerWinMenu(); }
            if (gameMode == "inMultiplayerGame" || gameMode == "p1MultiplayerServing" || gameMode == "p2MultiplayerServing")
            {
                if (subGameMode == "proMultiplayer" || subGameMode == "normalMultiplayer")
                { DrawMultiplayerGame();}
            }
            if (gameMode == "ingameMultiplayerMenu") { DrawIngameMultiplayerMenu(); }
            if (gameMode == "multiplayerWinMenu") { DrawMultiplayerWinMenu(); }
            if (gameMode == "inCPUGame" || gameMode == "p1CPUServing" || gameMode == "p2CPUServing")
            {
                if (subGameMode == "proCPU" || subGameMode == "normalCPU")
                { DrawCPUGame(); }
            }
            if (gameMode == "ingameCPUMenu") { DrawIngameCPUMenu(); }
            if (gameMode == "CPUWinMenu") { DrawCPUWinMenu(); }
            //end
            spriteBatch.End();
            base.Draw(gameTime);
        }

        //Separate method to update our particle systems
        void UpdateSmokeTrail(float dt)
        {
            //Update time till puff counter and, if we hit it, allow yet another puff to be added
            timeTillPuff -= dt;

            // Because TimeBetweenSmokeTrailPuffs is 0, a puff is added on every call with dt
            // greater than 0: 0 − 0.016 is below zero. A call with dt equal to 0 leaves the
            // counter at 0 and adds nothing.
            if (timeTillPuff < 0.0f)
            {
                // The puff is emitted at the ball's physics position, so it trails behind the ball
                // as it moves.
                smokeTrail.AddParticles(ballBody.Position);

                timeTillPuff = TimeBetweenSmokeTrailPuffs;
            }
        }
        /// <summary>
        /// Centres message over the table, 30 px above its bottom edge. A black copy is drawn
        /// first, 2 px right and 2 px down, so the yellow text drawn after it has a drop shadow. It
        /// must be called between spriteBatch.Begin and End.
        /// </summary>
        private void DrawInfoLabel(SpriteBatch spriteBatch, string message)
        {
            spriteBatch.DrawString(font8, message,
                new Vector2(tableRect.Left + tableRect.Width / 2 - font8.MeasureString(message).X / 2 + 2,
                tableRect.Bottom - 28), new Color((byte)0, (byte)0, (byte)0, (byte)255));

            spriteBatch.DrawString(font8, message,
                new Vector2(tableRect.Left + tableRect.Width / 2 - font8.MeasureString(message).X / 2,
                tableRect.Bottom - 30), new Color((byte)255, (byte)255, (byte)0, (byte)255));
        }
        /// <summary>
        /// Draws the A and B button icons at 30% scale just below the table's left edge, with the
        /// labels "Select" and "Back" to their right.
        /// </summary>
        private void DrawMenuButtons(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(controlsButtonB, new Vector2(tableRect.Left + 110, tableRect.Bottom + 5),
                null, Color.White, 0.0f, Vector2.Zero, .3f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(controlsButtonA, new Vector2(tableRect.Left + 5, tableRect.Bottom + 5),
                null, Color.White, 0.0f, Vector2.Zero, .3f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font6, "Back", new Vector2(tableRect.Left + 138, tableRect.Bottom + 6), Color.White);
            spriteBatch.DrawString(font6, "Select", new Vector2(tableRect.Left + 33, tableRect.Bottom + 6), Color.White);
        }
        #region Menu Logic
        /// <summary>
        /// Plays the intro cue once, then fades the logo. Its brightness is elapsed ms / 4000, so
        /// at 2000 ms it is 0.5 and at 4000 ms it is 1. From 8000 ms it is 1 − (elapsed − 8000) /
        /// 1000, so at 8500 ms it is 0.5. After 9000 ms it moves to startMenu, and pressing A on
        /// any pad skips the intro sooner.
        /// </summary>
        private void HandleSplashScreen(GameTime gameTime)
        {
            if (splashStartTime == TimeSpan.Zero)
            {
                splashStartTime = gameTime.TotalRealTime;
                soundBank.PlayCue("DALTETECIntro");
            }
            // Real time is used, so the splash length does not depend on game-time slowdowns. The
            // switch comes just as the fade-out reaches 0.
            if (gameTime.TotalRealTime.Subtract(splashStartTime).TotalMilliseconds > 9000)
            {
                gameMode = "startMenu";
            }
            // All four pads are checked because no player index has been chosen yet. The check
            // reads the current state rather than a press edge, so holding A skips the intro at
            // once.
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
            {
                GamePadState gamepadState = GamePad.GetState(player);
                if (gamepadState.Buttons.A == ButtonState.Pressed)
                {
                    gameMode = "startMenu";
                    break;
                }
            }
            float alpha = 0.0f;
            if (gameTime.TotalRealTime.Subtract(splashStartTime).TotalMilliseconds < 8000)
            {
                alpha = (float)(gameTime.TotalRealTime.Subtract(splashStartTime).TotalMilliseconds / 4000);
            }
            if (gameTime.TotalRealTime.Subtract(splashStartTime).TotalMilliseconds >= 8000)
            {
                alpha = 1.0f - (float)((gameTime.TotalRealTime.Subtract(splashStartTime).TotalMilliseconds - 8000) / 1000);
            }
            // Only the RGB channels carry the alpha value, and the alpha channel is passed 255.
            // The logo therefore darkens toward black rather than becoming transparent.
            splashColor = new Color(alpha, alpha, alpha, 255);
        }
        private void DrawSplashScreen()
        {
            // The logo is drawn at the centre of the preferred back-buffer size, using daltetecO as
            // its origin. splashColor scales its brightness for the fade.
            spriteBatch.Draw(daltetec, new Vector2(graphics.PreferredBackBufferWidth / 2, graphics.PreferredBackBufferHeight / 2),
                null, splashColor, 0.0f, daltetecO, 1.0f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Looks at the pads in order from One to Four, testing Start and then B on each. The
        /// lowest-numbered pad pressing either button wins. Pressing Start makes that pad player
        /// one: an unsigned pad opens the sign-in guide and stays on this screen, and a signed-in
        /// pad goes to mainMenu. Pressing B goes to startMenuExit.
        /// </summary>
        private void HandleStartMenu(GameTime gameTime)
        {
            //signed in gamer info
            player1i = PlayerIndex.One;
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
            {
                GamePadState gamepadState = GamePad.GetState(player);
                if (gamepadState.Buttons.Start == ButtonState.Pressed)
                {
                    player1i = player;
                    SignedInGamer player1 = SignedInGamer.SignedInGamers[player1i];
                    if (player1 == null)
                    {
                        // Checking Guide.IsVisible keeps ShowSignIn from being called again on
                        // every frame while Start is held and the guide is already open.
                        if (!Guide.IsVisible)
                            Guide.ShowSignIn(1, false);
                        gameMode = "startMenu";
                    }
                    else
                    {
                        soundBank.PlayCue("playerHit1");
                        gameMode = "mainMenu";
                    }
                    break;
                }
                if (gamepadState.Buttons.B == ButtonState.Pressed)
                {
                    soundBank.PlayCue("goalMedium2");
                    gameMode = "startMenuExit";
                    break;
                }
            }
        }
        /// <summary>
        /// Draws the title screen over a faded table: tableColor and lineColor are used at alpha
        /// 50. It also updates menuSelection from fMenuSelection, so the cursor value changes
        /// whenever this screen is drawn.
        /// </summary>
        private void DrawStartMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0.0f, tableO, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0.0f, tableO, SpriteEffects.None, 0.0f);

            // The title is centred over the table with a black shadow offset 4 px right and down,
            // drawn before the white text.
            spriteBatch.DrawString(font4, "Foosball For Two", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("Foosball For Two").X / 2 + 4, tableRect.Top + 4), Color.Black);
            spriteBatch.DrawString(font4, "Foosball For Two", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("Foosball For Two").X / 2, tableRect.Top + 0), Color.White);
            // The prompt is drawn at 1.5× scale, so its measured width is multiplied by 1.5 before
            // halving to keep it centred. It is centred on the back buffer, not on tableRect.
            spriteBatch.DrawString(font5, "Press Start...", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Press Start...").X * 1.5f / 2 + 2, tableRect.Bottom - 35),
                Color.Black, 0.0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font5, "Press Start...", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Press Start...").X * 1.5f / 2, tableRect.Bottom - 37),
                Color.White, 0.0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.0f);
            // Only a B icon and "Quit Game" are shown, matching HandleStartMenu, where B leads to
            // startMenuExit.
            spriteBatch.Draw(controlsButtonB, new Vector2(tableRect.Left + 10, tableRect.Bottom + 5),
                null, Color.White, 0.0f, Vector2.Zero, .3f, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(font6, "Quit Game", new Vector2(tableRect.Left + 38, tableRect.Bottom + 6), Color.White);
        }
        #endregion
        #endregion
    }
}
