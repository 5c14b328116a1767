/*
 * Runs the per-frame update and draw of a two-player foosball match built on a Farseer physics
 * table. HandleMultiplayerGame switches to the in-game menu when the window loses focus or a
 * controller disconnects, then applies rod and button input, nudges a slow ball, scores goals and
 * steps the physics simulator. DrawMultiplayerGame renders the table, ball, rods, scores and serve
 * prompt from the same shared fields. The gameMode string is the shared state: the serving modes
 * turn off the ball nudging and choose which serve prompt is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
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
        // a stalled ball gets pushed toward the nearer goal side
        void HandleMultiplayerGame(GameTime gameTime)
        {
            // lastGameMode is saved before gameMode is overwritten, so the mode in progress can be
            // restored later; the rest of this method still runs for this frame.
            if (!this.IsActive || !player1s.IsConnected || !player2s.IsConnected)
            {
                // rolling sound
                if (ballRollSlow.IsPlaying)
                    ballRollSlow.Pause();

                lastGameMode = gameMode;

                sounds.SetVolume(.75f);
                gameMode = "ingameMultiplayerMenu";
            }

            if (player1s.IsConnected == false)
                gameMode = "ingameMultiplayerMenu";

            if (player2s.IsConnected == false)
                gameMode = "ingameMultiplayerMenu";

            // handles rod movements
            HandleMultiplayerRodMovements();

            // handle gamepad buttons
            HandleMultiplayerGamePadButtons();

            // A ball moving slower than 8 between one third and one half of the table width is
            // pushed left with a force of 10000. Width / 2 and Width / 3 are integer divisions:
            // with Left 100 and Width 900 the band is 400 < X < 550.
            if (ballBody.LinearVelocity.Length() < 8f && ballBody.Position.X < tableRect.Left + tableRect.Width / 2 && ballBody.Position.X > tableRect.Left + tableRect.Width / 3 && gameMode != "p1MultiplayerServing" && gameMode != "p2MultiplayerServing")
                ballBody.ApplyForce(new Vector2(-1, 0) * 10000);

            // The mirror band is pushed right, from the centre up to Right - Width / 2.9f: with
            // the numbers above, 550 <= X < about 689.7.
            if (ballBody.LinearVelocity.Length() < 8f && ballBody.Position.X >= tableRect.Left + tableRect.Width / 2 && ballBody.Position.X < tableRect.Right - tableRect.Width / 2.9f && gameMode != "p1MultiplayerServing" && gameMode != "p2MultiplayerServing")
                ballBody.ApplyForce(new Vector2(1, 0) * 10000);
            
            // A nearly stopped ball (speed under 1) is pushed left anywhere on the left half; in
            // the inner band this adds to the push above, doubling the force for that frame.
            if (ballBody.LinearVelocity.Length() < 1f && ballBody.Position.X < tableRect.Left + tableRect.Width / 2 && gameMode != "p1MultiplayerServing" && gameMode != "p2MultiplayerServing")
                ballBody.ApplyForce(new Vector2(-1, 0) * 10000);

            if (ballBody.LinearVelocity.Length() < 1f && ballBody.Position.X >= tableRect.Left + tableRect.Width / 2 && gameMode != "p1MultiplayerServing" && gameMode != "p2MultiplayerServing")
                ballBody.ApplyForce(new Vector2(1, 0) * 10000);


            // handle goals
            // right side
            if (ballGeom.Collide(rightGoalBackGeom) || ball2Geom.Collide(rightGoalBackGeom))
            {
                // A hit on the right goal's back wall by either ball geometry counts as a goal for
                // player 1.
                PlayGoalSound();

                ballBody.LinearVelocity = Vector2.Zero;
                // Velocity is zeroed and ResetDynamics is called before the ball is moved, so no
                // motion from before the goal carries over to the restart.
                ballBody.ResetDynamics();

                // The ball restarts one unit right of the centre line, half a texture height below
                // the table's top edge.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left + 1, tableRect.Top + ballTexture.Height / 2);

                p1Score++;

                // The test is for equality, so a win is declared only on the increment that
                // reaches maxPoints exactly.
                if (p1Score == maxPoints)
                {
                    gameMode = "multiplayerWinMenu";
                    whoWon = "Player 1 Wins!";

                    applause.SetVolume(1f);
                    // The audio engine is updated after applause is raised to full volume and
                    // before the cue plays.
                    audioEngine.Update();
                    soundBank.PlayCue("applause");
                }
                else
                {
                    // Otherwise player 2 serves next, and the game stays in a serving mode, which
                    // switches off the stall nudging above.
                    gameMode = "p2MultiplayerServing";
                    CenterPlayer2();
                }
            }
            // left side
            if (ballGeom.Collide(leftGoalBackGeom) || ball2Geom.Collide(leftGoalBackGeom))
            {
                PlayGoalSound();

                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();

                // After a left goal the ball restarts one unit left of centre, half a texture
                // height above the bottom edge.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left - 1, tableRect.Bottom - ballTexture.Height / 2);

                p2Score++;

                if (p2Score == maxPoints)
                {
                    gameMode = "multiplayerWinMenu";
                    whoWon = "Player 2 Wins!";

                    applause.SetVolume(1f);
                    audioEngine.Update();
                    soundBank.PlayCue("applause");
                }
                else
                {
                    gameMode = "p1MultiplayerServing";
                    CenterPlayer1();
                }
            }

            // Hit checks run before the simulator step, so they see the positions left by the
            // previous step.
            CheckPlayerHits(gameTime);
            CheckSideHits(gameTime);

            // Builds the debug overlay: frame rate, ball velocity, last speed and speed at goal,
            // each zero-padded to a fixed width.
            debugText = _frameRate.ToString("0000") + " fps\nBall\n  Vel: " + ballBody.LinearVelocity.X.ToString("00000") + ", " + ballBody.LinearVelocity.Y.ToString("00000") + " Speed: " + lastBallSpeed.ToString("00000") + " Speed At Goal: " + ballSpeedAtGoal.ToString("00000") + "\n";

            // Milliseconds is only the millisecond part of the elapsed TimeSpan, scaled by .005: a
            // 16 ms frame advances the simulation by 0.08.
            PhysicsSimulator.Update(gameTime.ElapsedGameTime.Milliseconds * .005f);

            // Speeds are recorded after the step so the next frame's debug text and checks use the
            // final speeds of this frame.
            lastBallSpeed = ballBody.LinearVelocity.Length();
            lastBall2Speed = ball2Body.LinearVelocity.Length();
        }


        /// <summary>
        /// Calls SpriteBatch.Draw and DrawString, so it must run between Begin and End. It draws in
        /// order table, lines, ball, rods and then text.
        /// </summary>
        void DrawMultiplayerGame()
        {
            // draw table
            spriteBatch.Draw(tableTexture, tableRect, null, tableColor, 0, tableO, SpriteEffects.None, 0);
            // draw table lines
            spriteBatch.Draw(tableLines, tableRect, null, lineColor, 0, tableO, SpriteEffects.None, 0);

            // ball
            Rectangle ballRect = new Rectangle((int)ballGeom.Position.X, (int)ballGeom.Position.Y, ballTexture.Width, ballTexture.Height);
            // ballRect is placed at the geometry's position, and ballO is the origin, so the
            // sprite is positioned and rotated around that point with the body's rotation.
            spriteBatch.Draw(ball, ballRect, null, Color.White, ballGeom.Rotation, ballO, SpriteEffects.None, 0);

            #region Rod 1
            // row 1
            if (r1AGeom.CollisionResponseEnabled == true)
            {
                // Only r1AGeom's collision flag is checked, and it decides the tint of all three
                // figures on this rod.
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, Color.White, r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, Color.White, r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, Color.White, r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            }
            else if (r1AGeom.CollisionResponseEnabled == false)
            {
                // With collision response off, the rod is drawn at alpha 150 to show it is not
                // touching the ball.
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, new Color(255, 255, 255, 150), r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, new Color(255, 255, 255, 150), r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, new Color(255, 255, 255, 150), r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            }
            #endregion

            #region Rod 2
            // row 2
            if (r2AGeom.CollisionResponseEnabled == true)
            {
                // Same pattern for the second rod, which has two figures.
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, Color.White, r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, Color.White, r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            }
            else if (r2AGeom.CollisionResponseEnabled == false)
            {
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, new Color(255, 255, 255, 150), r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, new Color(255, 255, 255, 150), r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            }
            #endregion

            #region Rod 3
            // row 3
            if (r3AGeom.CollisionResponseEnabled == true)
            {
                // The third rod also has two figures and uses r3AGeom's flag for both.
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, Color.White, r3AGeom.Rotation, r3AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, Color.White, r3BGeom.Rotation, r3BOrigin, 1, SpriteEffects.None, 0);
            }
            else if (r3AGeom.CollisionResponseEnabled == false)
            {
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, new Color(255, 255, 255, 150), r3AGeom.Rotation, r3AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, new Color(255, 255, 255, 150), r3BGeom.Rotation, r3BOrigin, 1, SpriteEffects.None, 0);
            }
            #endregion

            #region Rod 4
            // row 4
            if (r4AGeom.CollisionResponseEnabled == true)
            {
                // The fourth rod has three figures, all tinted by r4AGeom's flag.
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, Color.White, r4AGeom.Rotation, r4AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, Color.White, r4BGeom.Rotation, r4BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, Color.White, r4CGeom.Rotation, r4COrigin, 1, SpriteEffects.None, 0);
            }
            else if (r4AGeom.CollisionResponseEnabled == false)
            {
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, new Color(255, 255, 255, 150), r4AGeom.Rotation, r4AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, new Color(255, 255, 255, 150), r4BGeom.Rotation, r4BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, new Color(255, 255, 255, 150), r4CGeom.Rotation, r4COrigin, 1, SpriteEffects.None, 0);
            }
            #endregion

            // score
            spriteBatch.DrawString(font2, p1Score.ToString("000"), new Vector2(tableRect.Left + 2, tableRect.Top - 30), Color.White);
            // Format "000" pads each score to three digits (7 becomes "007"). Player 2's score is
            // placed 45 pixels in from the right edge and player 1's 2 pixels in from the left.
            spriteBatch.DrawString(font2, p2Score.ToString("000"), new Vector2(tableRect.Right - 45, tableRect.Top - 30), Color.White);

            // who's serving and controls
            if (gameMode == "p1MultiplayerServing")
            {
                // Player 1's prompt goes below the table and the controls image at the left, drawn
                // at alpha 200.
                spriteBatch.DrawString(font3, "Player 1's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Bottom + 4), Color.White);
                spriteBatch.Draw(controlsPlayerServe, new Vector2(tableRect.Left, tableRect.Bottom - controlsPlayerServe.Height / 1.5f), new Color(255, 255, 255, 200));
            }
            // These are separate ifs rather than else-if, but gameMode can hold only one of the
            // two serving values at a time.
            if (gameMode == "p2MultiplayerServing")
            {
                // Player 2's prompt goes above the table and the controls image against the right
                // edge.
                spriteBatch.DrawString(font3, "Player 2's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Top - 30), Color.White);
                spriteBatch.Draw(controlsPlayerServe, new Vector2(tableRect.Right - controlsPlayerServe.Width, tableRect.Bottom - controlsPlayerServe.Height / 1.5f), new Color(255, 255, 255, 200));
            }
        }
    }
}
