/*
 * Runs the practice mode of the foosball game: a menu for choosing a speed, an in-game pause menu,
 * the per-frame practice update and the drawing of the table, ball, rods and scores. Update
 * methods read the first gamepad, compare it with the previous frame's state in lastPlayer1s to
 * find new presses, and switch the string gameMode. The draw methods run from that mode and from
 * the float fMenuSelection. HandlePracticeGame saves the active mode in lastGameMode before it
 * opens the pause menu, and the pause menu's resume path restores that mode.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Foosball
{
    /// <summary>
    /// This is the main class for my game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Mode Drawing

        /// <summary>
        /// Truncates the float cursor to pick the highlighted item, so 1.0 through 1.99 selects
        /// item 1, and keeps the previous pick in lastMenuSelection. Only items 1 and 2 are drawn
        /// here.
        /// </summary>
        private void DrawPracticeMenu() {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;
            // Table and lines are drawn with alpha 50 of 255, so the table shows faintly behind
            // the menu text.
            spriteBatch.Draw(
                tableTexture,
                tableRect,
                null,
                new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50),
                0,
                tableO,
                SpriteEffects.None,
                0);

            spriteBatch.Draw(
                tableLines,
                tableRect,
                null,
                new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50),
                0,
                tableO,
                SpriteEffects.None,
                0);

            spriteBatch.DrawString(
                font4,
                "Practice Mode",
                new Vector2((tableRect.Left + tableRect.Width / 2) - (font4.MeasureString("Practice Mode").X / 2), tableRect.Top),
                Color.White);

            // Items that are not selected are drawn plain and centred before the buttons. The
            // selected item is drawn afterwards so it sits on top.
            if (menuSelection != 1) {
                spriteBatch.DrawString(
                    font5,
                    "Normal Mode",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - (font5.MeasureString("Normal Mode").X / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 50),
                    Color.White);
            }
            if (menuSelection != 2) {
                spriteBatch.DrawString(
                    font5,
                    "Pro Mode",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - (font5.MeasureString("Pro Mode").X / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 100),
                    Color.White);
            }
            
            DrawMenuButtons(spriteBatch);

            // The highlight is drawn at scale 1.5, so it is centred with the scaled width and
            // raised 6 pixels. For a text 100 wide on a 1280-wide buffer, plain x is 640-50=590
            // and highlighted x is 640-75=565.
            if (menuSelection == 1) {
                spriteBatch.DrawString(
                    font5,
                    "Normal Mode",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - ((font5.MeasureString("Normal Mode").X * 1.5f) / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 50 - 6),
                    Color.Yellow,
                    0,
                    Vector2.Zero,
                    1.5f,
                    SpriteEffects.None,
                    0);
                DrawInfoLabel(spriteBatch, "Play at normal speeds");
            }
            if (menuSelection == 2) {
                spriteBatch.DrawString(
                    font5,
                    "Pro Mode",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - ((font5.MeasureString("Pro Mode").X * 1.5f) / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 100 - 6),
                    Color.Yellow,
                    0,
                    Vector2.Zero,
                    1.5f,
                    SpriteEffects.None,
                    0);
                DrawInfoLabel(spriteBatch, "Play a high-intensity game");
            }
        }

        /// <summary>
        /// Acts on a press only when the button is down this frame and was up last frame, so
        /// holding A or B fires once. Every exit path copies player1s into lastPlayer1s, so a later
        /// check against lastPlayer1s in this frame does not see the same press as new.
        /// </summary>
        void HandleIngamePracticeMenu(GameTime gameTime) {
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)) {
                soundBank.PlayCue("playerHit1");
                switch (menuSelection) {
                    // Returns to the saved mode. The rolling sound resumes only if it was paused
                    // and the saved mode is not a serving mode.
                    case 1: // Resume Game
                        gameMode = lastGameMode;
                        if (ballRollSlow.IsPaused && lastGameMode != "p1PracticeServing" && lastGameMode != "p2PracticeServing") {
                            ballRollSlow.Resume();
                        }

                        lastPlayer1s = player1s;
                        menuSelection = 1;
                        // Truncates to 1, so the cursor starts on the first item the next time a
                        // menu opens.
                        fMenuSelection = 1.9f;
                        break;
                    case 2: // Restart Game
                        // Restarting zeroes both scores, centres both players and goes straight to
                        // player 1's serve.
                        gameMode = "p1PracticeServing";
                        lastPlayer1s = player1s;
                        menuSelection = 1;
                        fMenuSelection = 1.9f;
                        p1Score = 0;
                        p2Score = 0;
                        CenterPlayer1();
                        CenterPlayer2();
                        break;
                    case 3: // Exit Game
                        // Clears subGameMode as well, so the main menu does not carry a sub-state
                        // from this game.
                        gameMode = "mainMenu";
                        lastPlayer1s = player1s;
                        subGameMode = "";
                        menuSelection = 1;
                        fMenuSelection = 1.9f;
                        break;
                }
            }
            // B works like Resume but plays a different cue.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B)) {
                soundBank.PlayCue("goalMedium2");
                gameMode = lastGameMode;
                if (ballRollSlow.IsPaused && lastGameMode != "p1PracticeServing" && lastGameMode != "p2PracticeServing") {
                    ballRollSlow.Resume();
                }

                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }
            // The thumbstick counts beyond a 0.1 dead zone, and a negative Y means down. Moves are
            // limited to one per 200 ms of real time, so holding the stick steps through the items
            // at a steady rate.
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f) {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200)) {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection += 1;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f) {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200)) {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection -= 1;
                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // Wraps the cursor around the three items. From 3.9, down gives 4.9, which resets to
            // 1.0. From 1.9, up gives 0.9, which becomes 3.99999 and truncates to item 3.
            if (fMenuSelection > 3.99999f) {
                fMenuSelection = 1f;
            }
            if (fMenuSelection < 1f) {
                fMenuSelection = 3.99999f;
            }
        }

        /// <summary>
        /// Uses the same pattern as DrawPracticeMenu, with three items spaced 50 pixels apart and
        /// no info label.
        /// </summary>
        private void DrawIngamePracticeMenu() {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;
            spriteBatch.Draw(
                tableTexture,
                tableRect,
                null,
                new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50),
                0,
                tableO,
                SpriteEffects.None,
                0);

            spriteBatch.Draw(
                tableLines,
                tableRect,
                null,
                new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50),
                0,
                tableO,
                SpriteEffects.None,
                0);

            // Plain items are drawn before DrawMenuButtons. The selected item is drawn after it at
            // scale 1.5 in yellow.
            if (menuSelection != 1) {
                spriteBatch.DrawString(
                    font5,
                    "Resume",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - (font5.MeasureString("Resume").X / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 50),
                    Color.White);
            }
            if (menuSelection != 2) {
                spriteBatch.DrawString(
                    font5,
                    "Restart Game",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - (font5.MeasureString("Restart Game").X / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 100),
                    Color.White);
            }
            if (menuSelection != 3) {
                spriteBatch.DrawString(
                    font5,
                    "Exit Game",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - (font5.MeasureString("Exit Game").X / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 150),
                    Color.White);
            }

            DrawMenuButtons(spriteBatch);

            if (menuSelection == 1) {
                spriteBatch.DrawString(
                    font5,
                    "Resume",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - ((font5.MeasureString("Resume").X * 1.5f) / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 50 - 6),
                    Color.Yellow,
                    0,
                    Vector2.Zero,
                    1.5f,
                    SpriteEffects.None,
                    0);
            }
            if (menuSelection == 2) {
                spriteBatch.DrawString(
                    font5,
                    "Restart Game",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - ((font5.MeasureString("Restart Game").X * 1.5f) / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 100 - 6),
                    Color.Yellow,
                    0,
                    Vector2.Zero,
                    1.5f,
                    SpriteEffects.None,
                    0);
            }
            if (menuSelection == 3) {
                spriteBatch.DrawString(
                    font5,
                    "Exit Game",
                    new Vector2((graphics.PreferredBackBufferWidth / 2) - ((font5.MeasureString("Exit Game").X * 1.5f) / 2), (graphics.PreferredBackBufferHeight / 3.5f) + 150 - 6),
                    Color.Yellow,
                    0,
                    Vector2.Zero,
                    1.5f,
                    SpriteEffects.None,
                    0);
            }
        }
        
        void HandlePracticeGame(GameTime gameTime) {
            // When the window loses focus or the pad goes, the mode in play is saved in
            // lastGameMode before the game switches to the pause menu. Resume depends on that
            // value to return to the right mode.
            if (!IsActive || !player1s.IsConnected) {
                // Pauses the sound only while it plays, so a sound that is already paused or
                // stopped is left alone.
                if (ballRollSlow.IsPlaying) {
                    ballRollSlow.Pause();
                }
                lastGameMode = gameMode;
                // Sets the sound volume to 0.75 when the game pauses.
                sounds.SetVolume(0.75f);

                gameMode = "ingamePracticeMenu";
            }
            if (!player1s.IsConnected) {
                gameMode = "ingamePracticeMenu";
            }
            // The rest of this method still runs in the frame that switches to the pause menu, so
            // rods, hits and physics advance one more step.
            HandlePracticeRodMovements(gameTime);
            HandlePracticeGamePadButtons();

            #region Check For Low Speed Reset
            
            // Right of the table's left third, a ball slower than 8 is pushed left with a force of
            // 10000, but only once 2 seconds have passed since lastServeTime. The push is skipped
            // while player 1 is serving.
            if (ballBody.LinearVelocity.Length() < 8f && ballBody.Position.X > tableRect.Left + (tableRect.Width / 3) && gameMode != "p1PracticeServing") {
                if (gameTime.TotalRealTime.Subtract(lastServeTime).TotalSeconds >= 2) {
                    ballBody.ApplyForce(new Vector2(-10000, 0));
                }
            }
            // A ball slower than 1 is pushed left wherever it is. A nearly still ball in the
            // middle of the table after the 2-second wait gets both pushes, for a total force of
            // 20000 in that frame.
            if (ballBody.LinearVelocity.Length() < 1f && gameMode != "p1PracticeServing") {
                ballBody.ApplyForce(new Vector2(-10000, 0));
            }
            #endregion
            #region Check For Goals
            // Either ball geometry touching the back of the right goal scores for player 1. The
            // velocity is zeroed and the dynamics are reset, so the ball does not carry force into
            // the serve.
            if (ballGeom.Collide(rightGoalBackGeom) || ball2Geom.Collide(rightGoalBackGeom)) {
                PlayGoalSound();
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                // Puts the ball at the table's horizontal centre, resting against the bottom edge
                // by half the ball texture's height.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - (ballTexture.Height / 2));
                p1Score++;
                gameMode = "p1PracticeServing";
                CenterPlayer1();
            }
            // A goal at the left scores for player 2, but play still returns to player 1's serve.
            if (ballGeom.Collide(leftGoalBackGeom) || ball2Geom.Collide(leftGoalBackGeom)) {
                PlayGoalSound();
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - (ballTexture.Height / 2));
                p2Score++;
                gameMode = "p1PracticeServing";
                CenterPlayer1();
            }

            #endregion
            #region HitChecks
            // Hit checks run before the physics step, so they see this frame's positions before
            // the simulator moves anything.
            CheckPlayerHits(gameTime);
            CheckSideHits(gameTime);
            #endregion

            #region UpdateDebugLabel
            // Update debug label
            debugText = _frameRate.ToString("0000")
                                + " fps\nBall\n  Vel: "
                                + ballBody.LinearVelocity.X.ToString("00000") + ", " + ballBody.LinearVelocity.Y.ToString("00000")
                                + " Speed: " + lastBallSpeed.ToString("00000")
                                + " Speed At Goal: " + ballSpeedAtGoal.ToString("00000")
                                + "\n";
            #endregion

            // Scales elapsed milliseconds by 0.005, so a 16 ms frame advances the simulation by
            // 0.08.
            PhysicsSimulator.Update(gameTime.ElapsedGameTime.Milliseconds * .005f);
            // Speeds are recorded after the step. The debug text built earlier in the next frame
            // shows this post-step speed.
            lastBallSpeed = ballBody.LinearVelocity.Length();
            lastBall2Speed = ball2Body.LinearVelocity.Length();
        }

        /// <summary>
        /// Draws the table at full colour, unlike the menus. The ball, rods and scores are drawn on
        /// top, and the helper text depends on gameMode.
        /// </summary>
        void DrawPracticeGame() {
            // Draw table
            spriteBatch.Draw(
                tableTexture,
                tableRect,
                null,
                tableColor,
                0,
                tableO,
                SpriteEffects.None,
                0);

            spriteBatch.Draw(
                tableLines,
                tableRect,
                null,
                lineColor,
                0,
                tableO,
                SpriteEffects.None,
                0);

            // Draw ball
            Rectangle ballRect = new Rectangle((int)ballGeom.Position.X, (int)ballGeom.Position.Y, ballTexture.Width, ballTexture.Height);
            // The ball is drawn at its geometry position and rotation, with ballO as the origin.
            spriteBatch.Draw(
                ball,
                ballRect,
                null, Color.White,
                ballGeom.Rotation,
                ballO,
                SpriteEffects.None,
                0);

            // Draw the rods
            if (r1AGeom.CollisionResponseEnabled) {
                // The state of rod A alone decides how each rod's pieces are drawn: opaque while
                // it takes collision response, and at alpha 150 while it does not.
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, Color.White, r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, Color.White, r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, Color.White, r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            } else if (!r1AGeom.CollisionResponseEnabled) {
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, new Color(255, 255, 255, 150), r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, new Color(255, 255, 255, 150), r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, new Color(255, 255, 255, 150), r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            }
            if (r2AGeom.CollisionResponseEnabled) {
                // The second rod follows the same rule, with only two pieces, A and B.
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, Color.White, r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, Color.White, r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            } else if (!r2AGeom.CollisionResponseEnabled) {
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, new Color(255, 255, 255, 150), r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, new Color(255, 255, 255, 150), r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            }

            // Draw Scores
            spriteBatch.DrawString(
                font2,
                p1Score.ToString("000"),
                new Vector2(tableRect.Left + 2, tableRect.Top - 30),
                Color.White);
            // Scores are padded to three digits, so 7 shows as "007". Player 2's score is placed
            // 45 pixels in from the table's right edge.
            spriteBatch.DrawString(
                font2,
                p2Score.ToString("000"),
                new Vector2(tableRect.Right - 45, tableRect.Top - 30),
                Color.White);

            // Draw helper text
            if (gameMode == "p1PracticeServing") {
                // The serve prompt sits below the table, and the serve controls image overlaps the
                // bottom-left corner at alpha 200.
                spriteBatch.DrawString(
                    font3,
                    "Player 1's Serve",
                    new Vector2(tableRect.Left + (tableRect.Width / 2) - (font3.MeasureString("Player 1's Serve").X / 2), tableRect.Bottom + 4),
                    Color.White);
                spriteBatch.Draw(
                    controlsPlayerServe,
                    new Vector2(tableRect.Left, tableRect.Bottom - (controlsPlayerServe.Height / 1.5f)),
                    new Color(255, 255, 255, 200));
            }
            if (gameMode == "p2PracticeServing") {
                // Player 2's prompt sits above the table on the same row as the scores, with its
                // controls image at the bottom-right.
                spriteBatch.DrawString(
                    font3,
                    "Player 2's Serve",
                    new Vector2(tableRect.Left + (tableRect.Width / 2) - (font3.MeasureString("Player 2's Serve").X / 2), tableRect.Top - 30),
                    Color.White);
                spriteBatch.Draw(
                    controlsPlayerServe,
                    new Vector2(tableRect.Right - controlsPlayerServe.Width, tableRect.Bottom - (controlsPlayerServe.Height / 1.5f)),
                    new Color(255, 255, 255, 200));
            }
            if (gameMode == "inPracticeGame") {
                // During practice play, the controls image sits at the bottom-right of the table.
                // A D-pad icon scaled to 0.15 and a translucent label sit below the table.
                spriteBatch.Draw(
                    controlsPlayerPractice,
                    new Vector2(tableRect.Right - (controlsPlayerPractice.Width / 1.1f), tableRect.Bottom - (controlsPlayerPractice.Height / 1.5f)),
                    new Color(255, 255, 255, 200));

                // Draw Controls
                spriteBatch.Draw(
                    controlsButtonDPad,
                    new Vector2(tableRect.Left + 20, tableRect.Bottom + 25),
                    null,
                    Color.White,
                    0,
                    controlsButtonDPadO,
                    .15f,
                    SpriteEffects.None,
                    0);
                // The label sits 20 pixels right of the D-pad icon and 10 pixels higher.
                spriteBatch.DrawString(
                    font7,
                    "Change Table Color",
                    new Vector2(tableRect.Left + 40, tableRect.Bottom + 15),
                    new Color(255, 255, 255, 150));
            }
        }
        #endregion
    }
}
