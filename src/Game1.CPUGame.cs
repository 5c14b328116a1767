/*
 * Runs a match against the CPU. It covers the live game, a pause menu and an end-of-match menu,
 * and the string gameMode picks which one runs. HandleCPUGame steps the physics, pushes a stalled
 * ball back into play and detects goals against the goal-back geoms. It then updates the scores
 * and sets either a serving mode with a random serve time or "CPUWinMenu". The menu handlers move
 * the float fMenuSelection, and the draw methods truncate it into menuSelection, so input acts on
 * the item computed by the previous draw. lastGameMode holds the mode saved when play was
 * interrupted and is restored on resume.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace Foosball
{
    public partial class Game1 : Game
    {
        #region "Handle In-Game CPU Menu"
        /// <summary>
        /// Pause-menu input: item 1 resumes, item 2 restarts the match and item 3 returns to the
        /// main menu. It reads menuSelection, which DrawIngameCPUMenu derives from fMenuSelection,
        /// so a selection is only seen after a draw has run.
        /// </summary>
        private void HandleIngameCPUMenu(GameTime gameTime)
        {
            // A press counts only on the frame where A is down now but was up in lastPlayer1s, so
            // holding A fires once.
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");
                if (menuSelection == 1)
                {
                    gameMode = lastGameMode;
                    // The rolling-ball sound resumes only if it was paused and play is going back
                    // to a rally, not to a serve.
                    if (ballRollSlow.IsPaused && lastGameMode != "p1CPUServing" && lastGameMode != "p2CPUServing")
                    {
                        ballRollSlow.Resume();
                    }
                    // Copying the current pad state into lastPlayer1s makes the next up-to-down
                    // test see A as already down, so this same press cannot fire again.
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    // 1.9 truncates to item 1 and sits inside that item's range: one step down
                    // gives 2.9 (item 2), and one step up gives 0.9, which wraps to 3.99999 (item
                    // 3).
                    fMenuSelection = 1.9f;
                }
                // These tests are not else-if chained. Resetting menuSelection to 1 in the
                // branches above is what keeps a later branch from also firing in the same frame.
                if (menuSelection == 2)
                {
                    // Restart: zero both scores, recenter both players' rods and hand the first
                    // serve to player 1.
                    gameMode = "p1CPUServing";
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                }
                if (menuSelection == 3)
                {
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;
                    // subGameMode is cleared so the main menu starts without a leftover sub-mode.
                    subGameMode = "";
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }
            // B resumes like item 1, with a different cue, whatever item is highlighted.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = lastGameMode;
                if (ballRollSlow.IsPaused && lastGameMode != "p1CPUServing" && lastGameMode != "p2CPUServing")
                {
                    ballRollSlow.Resume();
                }
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }
            // Stick values within 0.1 of zero count as resting, so a little drift does not move
            // the cursor.
            if (player1s.IsButtonDown(Buttons.DPadDown)
                || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                // At least 200 ms of real time must pass between steps, so a held stick or D-pad
                // moves one item every 200 ms instead of every frame.
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadUp)
                || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            // Wrap the cursor within [1, 3.99999] so truncation always yields 1, 2 or 3. For
            // example, 3.9 + 1 = 4.9 wraps to 1, and 0.9 wraps to 3.99999.
            if (fMenuSelection > 3.99999f)
            {
                fMenuSelection = 1f;
            }
            if (fMenuSelection < 1f)
            {
                fMenuSelection = 3.99999f;
            }
        }
        /// <summary>
        /// Draws the pause menu over the table, which is drawn at alpha 50 so it shows faintly
        /// behind the text. This method is also where menuSelection is updated.
        /// </summary>
        private void DrawIngameCPUMenu()
        {
            lastMenuSelection = menuSelection;
            // The cast truncates, so any fMenuSelection in [1, 2) is item 1, [2, 3) is item 2, and
            // so on.
            menuSelection = (int)fMenuSelection;
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0f);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0f);

            // Unselected items are drawn white at normal size first. The selected item is drawn
            // last, after DrawMenuButtons, in yellow at 1.5 scale.
            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Resume").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            }
            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Restart Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);
            }
            if (menuSelection != 3)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 150), Color.White);
            }
            DrawMenuButtons(spriteBatch);
            if (menuSelection == 1)
            {
                // Scaling grows the text from its top-left origin, so the x offset uses the
                // measured width times 1.5 to keep it centered. The y offset is raised 6 px so the
                // larger text sits on the same row.
                spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Resume").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Restart Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 3)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 150 - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
        }
        #endregion
        #region "Handle CPU Win Menu"
        /// <summary>
        /// End-of-match input, with two items: 1 plays again with scores reset and player 1
        /// serving, and 2 returns to the main menu. The A press, the cursor steps and the 200 ms
        /// repeat work as in the pause menu.
        /// </summary>
        private void HandleCPUWinMenu(GameTime gameTime)
        {
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");
                if (menuSelection == 1)
                {
                    gameMode = "p1CPUServing";
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                }
                // As in the pause menu, resetting menuSelection to 1 in the branch above keeps
                // this test from firing in the same frame.
                if (menuSelection == 2)
                {
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;
                    subGameMode = "";
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadDown)
                || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadUp)
                || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            // With two items the wrap range is [1, 2.99999]. For example, 2.9 + 1 = 3.9 wraps to
            // 1.
            if (fMenuSelection > 2.99999f)
            {
                fMenuSelection = 1f;
            }
            if (fMenuSelection < 1f)
            {
                fMenuSelection = 2.99999f;
            }
        }
        /// <summary>
        /// Draws the end-of-match menu over a dimmed table, with the winner text on top, and
        /// updates menuSelection from fMenuSelection.
        /// </summary>
        private void DrawCPUWinMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0f);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0f);
            // whoWon is set by HandleCPUGame when a score reaches maxPoints. It is centered
            // horizontally on the table's top edge.
            spriteBatch.DrawString(font4, whoWon, new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString(whoWon).X / 2, tableRect.Top), Color.White);
            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            }
            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);
            }
            // An A-button hint is drawn at 0.4 scale, with its "Select" label 40 px to the right.
            spriteBatch.Draw(controlsButtonA, new Vector2(graphics.PreferredBackBufferWidth / 2 + 100, graphics.PreferredBackBufferHeight / 3.5f + 240), null, Color.White, 0.0f, Vector2.Zero, .4f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(font6, "Select", new Vector2(graphics.PreferredBackBufferWidth / 2 + 140, graphics.PreferredBackBufferHeight / 3.5f + 246), Color.White);
            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
        }
        #endregion
        #region "Handle CPU Game"
        /// <summary>
        /// Per-frame update of a CPU match. It handles focus loss, rod and button input, stall
        /// nudges, goals and scoring, then steps the physics simulator.
        /// </summary>
        private void HandleCPUGame(GameTime gameTime)
        {
            // When the window loses focus the match switches to the pause menu. The current mode
            // is kept in lastGameMode so Resume can return to it. The rest of this method still
            // runs for this frame.
            if (!IsActive)
            {
                if (ballRollSlow.IsPlaying == true)
                {
                    ballRollSlow.Pause();
                }
                lastGameMode = gameMode;
                sounds.SetVolume(.75f);
                gameMode = "ingameCPUMenu";
            }
            HandleCPURodMovements(gameTime);
            HandleCPUGamePadButtons();

            // Anti-stall for a slow ball (speed under 8) outside a serve. With Left 0 and Width
            // 700, a ball at X in (233, 350) is pushed left by a force of 10000. A ball at X in
            // [350, 500) is pushed right by the same amount.
            if (ballBody.LinearVelocity.Length() < 8f)
            {
                if (ballBody.Position.X < tableRect.Left + (tableRect.Width / 2) & ballBody.Position.X > tableRect.Left + (tableRect.Width / 3) & gameMode != "p1CPUServing" & gameMode != "p2CPUServing")
                {
                    ballBody.ApplyForce(new Vector2(-10000f, 0f));
                }
                if (ballBody.Position.X >= tableRect.Left + (tableRect.Width / 2) & ballBody.Position.X < tableRect.Right - (tableRect.Width / 3.5f) & gameMode != "p1CPUServing" & gameMode != "p2CPUServing")
                {
                    ballBody.ApplyForce(new Vector2(10000f, 0f));
                }
            }
            // A nearly stopped ball (speed under 1) is pushed toward the side of the table it is
            // on, wherever it lies.
            if (ballBody.LinearVelocity.Length() < 1f)
            {
                if (ballBody.Position.X < tableRect.Left + tableRect.Width / 2 & gameMode != "p1CPUServing" & gameMode != "p2CPUServing")
                {
                    ballBody.ApplyForce(new Vector2(-10000f, 0f));
                }
                if (ballBody.Position.X >= tableRect.Left + tableRect.Width / 2 & gameMode != "p1CPUServing" & gameMode != "p2CPUServing")
                {
                    ballBody.ApplyForce(new Vector2(10000f, 0f));
                }
            }
            // A touch on the right goal's back by either ball geom scores for player 1. The ball's
            // motion is cleared before it is moved so it does not carry old velocity into the
            // serve.
            if (ballGeom.Collide(rightGoalBackGeom) || ball2Geom.Collide(rightGoalBackGeom))
            {
                PlayGoalSound();
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                // The ball is placed at the table's horizontal center, at the top edge inset by
                // half the ball texture's height.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Top + ballTexture.Height / 2);
                p1Score++;
                // The score rises by one per goal, so it meets maxPoints exactly on the winning
                // goal and the win menu opens.
                if (p1Score == maxPoints)
                {
                    gameMode = "CPUWinMenu";
                    whoWon = "Player 1 Wins!";
                    applause.SetVolume(1f);
                    // The audio engine is updated after the volume change so the new volume is
                    // processed before the applause cue starts.
                    audioEngine.Update();
                    soundBank.PlayCue("applause");
                }
                else
                {
                    // The side that was scored on serves next, so after player 1 scores, player 2
                    // serves.
                    gameMode = "p2CPUServing";
                    lastGoalTime = gameTime.TotalRealTime;
                    Random random = new Random();
                    // The serve time is 1000 ms plus NextDouble()*3000, so 1000 to 3999 ms after
                    // the goal. For example, 0.5 gives a 2500 ms delay.
                    nextServeTime = lastGoalTime.Add(new TimeSpan(0, 0, 0, 0, (int)(random.NextDouble() * 3000) + 1000));
                    CenterPlayer2();
                }
            }
            // Mirror of the right-goal case: player 2 scores and player 1 serves next.
            if (ballGeom.Collide(leftGoalBackGeom) || ball2Geom.Collide(leftGoalBackGeom))
            {
                PlayGoalSound();
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                // After this goal the ball is placed at the bottom edge, the opposite side from a
                // player 1 goal.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - ballTexture.Height / 2);
                p2Score++;
                if (p2Score == maxPoints)
                {
                    gameMode = "CPUWinMenu";
                    whoWon = "Player 2 Wins!";
                    applause.SetVolume(1f);
                    audioEngine.Update();
                    soundBank.PlayCue("applause");
                }
                else
                {
                    gameMode = "p1CPUServing";
                    lastGoalTime = gameTime.TotalRealTime;
                    Random random = new Random();
                    nextServeTime = lastGoalTime.Add(new TimeSpan(0, 0, 0, 0, (int)(random.NextDouble() * 3000) + 1000));
                    CenterPlayer1();
                }
            }
            // Hit and side-wall checks run before the physics step, against this frame's
            // positions.
            CheckPlayerHits(gameTime);
            CheckSideHits(gameTime);
            // lastBallSpeed still holds the speed from the previous frame's step at this point.
            debugText = _frameRate.ToString("0000") + " fps\nBall\n  Vel: " + ballBody.LinearVelocity.X.ToString("00000") + ", " + ballBody.LinearVelocity.Y.ToString("00000") + " Speed: " + lastBallSpeed.ToString("00000") + " Speed At Goal: " + ballSpeedAtGoal.ToString("00000") + "\n";
            // The step uses the Milliseconds component of the frame time times 0.005. A 16 ms
            // frame advances the simulator by 0.08.
            PhysicsSimulator.Update(gameTime.ElapsedGameTime.Milliseconds * 0.005f);
            // Speeds are recorded after the step, for the debug text and the hit checks on the
            // next frame.
            lastBallSpeed = ballBody.LinearVelocity.Length();
            lastBall2Speed = ball2Body.LinearVelocity.Length();
        }
        /// <summary>
        /// Draws the live CPU match: the table, the ball, the four rods, the scores and a serve
        /// label.
        /// </summary>
        private void DrawCPUGame()
        {
            //Draw the table
            spriteBatch.Draw(tableTexture, tableRect, null, tableColor, 0f, tableO, SpriteEffects.None, 0f);
            spriteBatch.Draw(tableLines, tableRect, null, lineColor, 0f, tableO, SpriteEffects.None, 0f);
            //Draw the ball
            var ballRectangle = new Rectangle((int)ballGeom.Position.X, (int)ballGeom.Position.Y, ballTexture.Width, ballTexture.Height);
            // The ball rectangle takes its position from the geom and its size from the ball
            // texture, and is drawn with the geom's rotation around ballO.
            spriteBatch.Draw(ball, ballRectangle, null, Color.White, ballGeom.Rotation, ballO, SpriteEffects.None, 0f);
            //Draw the rods
            //Player 1
            if (r1AGeom.CollisionResponseEnabled)
            {
                // Only the first piece's CollisionResponseEnabled is checked, and all pieces of
                // the rod follow it. Rods are drawn opaque when the flag is set.
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, Color.White, r1AGeom.Rotation, r1AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, Color.White, r1BGeom.Rotation, r1BOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, Color.White, r1CGeom.Rotation, r1COrigin, 1f, SpriteEffects.None, 0f);
            }
            else if (!r1AGeom.CollisionResponseEnabled)
            {
                // With collision response off, the rod is drawn at alpha 150, so it shows faded.
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, new Color(255, 255, 255, 150), r1AGeom.Rotation, r1AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, new Color(255, 255, 255, 150), r1BGeom.Rotation, r1BOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, new Color(255, 255, 255, 150), r1CGeom.Rotation, r1COrigin, 1f, SpriteEffects.None, 0f);
            }
            //Player 2
            if (r2AGeom.CollisionResponseEnabled)
            {
                // Rods 2 and 3 have two pieces each, while rods 1 and 4 have three.
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, Color.White, r2AGeom.Rotation, r2AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, Color.White, r2BGeom.Rotation, r2BOrigin, 1f, SpriteEffects.None, 0f);
            }
            else if (!r2AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, new Color(255, 255, 255, 150), r2AGeom.Rotation, r2AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, new Color(255, 255, 255, 150), r2BGeom.Rotation, r2BOrigin, 1f, SpriteEffects.None, 0f);
            }
            //Player 3
            if (r3AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, Color.White, r3AGeom.Rotation, r3AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, Color.White, r3BGeom.Rotation, r3BOrigin, 1f, SpriteEffects.None, 0f);
            }
            else if (!r3AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, new Color(255, 255, 255, 150), r3AGeom.Rotation, r3AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, new Color(255, 255, 255, 150), r3BGeom.Rotation, r3BOrigin, 1f, SpriteEffects.None, 0f);
            }
            //Player 4
            if (r4AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, Color.White, r4AGeom.Rotation, r4AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, Color.White, r4BGeom.Rotation, r4BOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, Color.White, r4CGeom.Rotation, r4COrigin, 1f, SpriteEffects.None, 0f);
            }
            else if (!r4AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, new Color(255, 255, 255, 150), r4AGeom.Rotation, r4AOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, new Color(255, 255, 255, 150), r4BGeom.Rotation, r4BOrigin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, new Color(255, 255, 255, 150), r4CGeom.Rotation, r4COrigin, 1f, SpriteEffects.None, 0f);
            }
            //Draw the scores
            spriteBatch.DrawString(font2, p1Score.ToString("000"), new Vector2(tableRect.Left + 2, tableRect.Top - 30), Color.White);
            // Scores are padded to three digits. Player 2's score is drawn 45 px in from the
            // table's right edge and 30 px above it.
            spriteBatch.DrawString(font2, p2Score.ToString("000"), new Vector2(tableRect.Right - 45, tableRect.Top - 30), Color.White);
            if (gameMode == "p1CPUServing")
            {
                // The serve label starts at the table's center rather than being centered on it.
                // Player 1's label is placed below the table and player 2's above it.
                spriteBatch.DrawString(font3, "Player 1's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Bottom + 4), Color.White);
            }
            if (gameMode == "p2CPUServing")
            {
                spriteBatch.DrawString(font3, "Player 2's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Top - 30), Color.White);
            }
        }
        #endregion
    }
}
