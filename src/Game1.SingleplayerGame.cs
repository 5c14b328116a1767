/*
 * Runs the single-player foosball match: a per-frame update that moves the ball and keeps score, a
 * draw pass for the table, and a draw pass for the win menu. HandleSingleplayerGame works in a
 * fixed order. It checks for pause, reads rod and pad input, pushes a stalled ball, checks the
 * goals, checks the rod and side hits, and finally steps the Farseer physics. The update and both
 * draw methods share state through fields. The gameMode string picks which screen and serve state
 * is live. p1Score, p2Score, whoWon and the ball and rod geoms are written by the update and read
 * by the draw methods.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
#endregion

namespace Foosball
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws the faded table, the winner text and the two menu entries. The selected entry is
        /// drawn yellow at 1.5 scale, and the other is drawn plain.
        /// </summary>
        void DrawSingleplayerWinMenu()
        {
            lastMenuSelection = menuSelection;
            // The int cast truncates fMenuSelection, so a value of 1.7 highlights entry 1 ("Play
            // Again") and 2.2 highlights entry 2 ("Exit Game").
            menuSelection = (int)fMenuSelection;
            // Alpha 50 leaves the table and its lines as a dim backdrop behind the menu text.
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            // Centers the winner text horizontally over the table by subtracting half its measured
            // width.
            spriteBatch.DrawString(font4, whoWon, new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString(whoWon).X / 2, tableRect.Top), Color.White);
            // An entry's plain copy is skipped while it is selected, so the enlarged highlighted
            // copy is not drawn over it.
            if (menuSelection != 1)
                spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            if (menuSelection != 2)
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);

            // A-button icon at 0.4 scale with its "Select" label placed just to the right.
            spriteBatch.Draw(controlsButtonA, new Vector2(graphics.PreferredBackBufferWidth / 2 + 100, graphics.PreferredBackBufferHeight / 3.5f + 240), null, Color.White, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font6, "Select", new Vector2(graphics.PreferredBackBufferWidth / 2 + 140, graphics.PreferredBackBufferHeight / 3.5f + 246), Color.White);

            // The centering uses the width scaled by 1.5: a 100-pixel-wide string is 150 wide, so
            // x is the screen center minus 75. The 6-pixel rise offsets the larger glyphs.
            if (menuSelection == 1)
                spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
            if (menuSelection == 2)
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
        }
        /// <summary>
        /// One frame of play. Input and physics still run in the same frame even after the mode has
        /// switched to the in-game menu.
        /// </summary>
        void HandleSingleplayerGame(GameTime gameTime)
        {
            // Losing window focus or the pad pauses the rolling sound and switches to the in-game
            // menu. The current mode is saved first so the menu can go back to it.
            if (!this.IsActive || !player1s.IsConnected)
            {
                if (ballRollSlow.IsPlaying)
                    ballRollSlow.Pause();
                lastGameMode = gameMode;
                // The shared sound category is set to 0.75 volume while the menu is open.
                sounds.SetVolume(0.75f);
                gameMode = "ingameSingleplayerMenu";
            }
            // A disconnected player-one pad also opens the menu.
            if (!player1s.IsConnected)
                gameMode = "ingameSingleplayerMenu";

            // Input is applied before the stall pushes and goal checks, so this frame's rod
            // positions count in the hit checks below.
            HandleSingleplayerRodMovements(gameTime);
            HandleSingleplayerGamePadButtons();   
         
            // Ball under speed 8 in the band from one third to one half of the table width is
            // pushed left. With Left 0 and Width 900, that band is x from 300 to 450. No push
            // happens while either side is serving.
            if (ballBody.LinearVelocity.Length() < 8 && ballBody.Position.X < tableRect.Left + tableRect.Width / 2 && ballBody.Position.X > tableRect.Left + tableRect.Width / 3 &&
                gameMode != "p1SingleplayerServing" && gameMode != "p2SingleplayerServing")
                ballBody.ApplyForce(new Vector2(-10000, 0));
            // The matching band right of center runs to Right minus Width/3.5. With Left 0 and
            // Width 900 that is 450 to about 643, and there the ball is pushed right.
            if (ballBody.LinearVelocity.Length() < 8 && ballBody.Position.X >= tableRect.Left + tableRect.Width / 2 && ballBody.Position.X < tableRect.Right - tableRect.Width / 3.5f &&
                gameMode != "p1SingleplayerServing" && gameMode != "p2SingleplayerServing")
                ballBody.ApplyForce(new Vector2(10000, 0));

            // A ball that has almost stopped (speed under 1) is pushed toward the end of the half
            // it is in, even near the goals. Inside the bands above this force adds to the earlier
            // one, giving 20000.
            if (ballBody.LinearVelocity.Length() < 1 && ballBody.Position.X < tableRect.Left + tableRect.Width / 2 &&
                gameMode != "p1SingleplayerServing" && gameMode != "p2SingleplayerServing")
                ballBody.ApplyForce(new Vector2(-10000, 0));
            if (ballBody.LinearVelocity.Length() < 1 && ballBody.Position.X >= tableRect.Left + tableRect.Width / 2 &&
                gameMode != "p1SingleplayerServing" && gameMode != "p2SingleplayerServing")
                ballBody.ApplyForce(new Vector2(10000, 0));

            // Either ball geom touching the back of the right goal counts as a point for player 1.
            if (ballGeom.Collide(rightGoalBackGeom) || ball2Geom.Collide(rightGoalBackGeom))
            {
                PlayGoalSound();

                // Velocity is zeroed and the dynamics are reset before the ball is placed. The
                // ball goes at the table's horizontal center, half a texture height inside the top
                // edge.
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Top + ballTexture.Height / 2);
                p1Score++;
                // The match ends only when a score equals maxPoints exactly.
                if (p1Score == maxPoints)
                {
                    gameMode = "singleplayerWinMenu";
                    whoWon = "Player 1 Wins!";
                    applause.SetVolume(1);
                    // The audio engine is updated so the new applause volume takes effect before
                    // the cue starts.
                    audioEngine.Update();
                    soundBank.PlayCue("applause");
                }
                else
                {
                    // Player 2 serves after a delay. (int)(NextDouble()*3000) gives 0 to 2999, so
                    // the serve comes 1000 to 3999 ms after the goal. A draw of 0.5 gives 2500 ms.
                    gameMode = "p2SingleplayerServing";
                    lastGoalTime = gameTime.TotalRealTime;
                    // A new Random is created on each goal and seeded from the clock.
                    Random random = new Random();
                    nextServeTime = lastGoalTime.Add(new TimeSpan(0, 0, 0, 0, (int)(random.NextDouble() * 3000) + 1000));
                    CenterPlayer2();
                }
            }
            // A hit on the left goal back scores for player 2. The ball is reset to the bottom
            // edge, on player 1's serving side.
            if (ballGeom.Collide(leftGoalBackGeom) || ball2Geom.Collide(leftGoalBackGeom))
            {
                PlayGoalSound();

                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ResetDynamics();
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - ballTexture.Height / 2);
                p2Score++;
                if (p2Score == maxPoints)
                {
                    gameMode = "singleplayerWinMenu";
                    whoWon = "Player 2 Wins!";
                    applause.SetVolume(1);
                    audioEngine.Update();
                    // The "boo" cue marks player 2's win. The applause volume setting is reused
                    // here.
                    soundBank.PlayCue("boo");
                }
                else
                {
                    // Player 1 serves next with player 1's rods centered. No serve timer is set on
                    // this path.
                    gameMode = "p1SingleplayerServing";
                    CenterPlayer1();
                }
            }

            // Hit and side checks run after any goal reset, so they see the ball's new position.
            CheckPlayerHits(gameTime);
            CheckSideHits(gameTime);

            // The speeds shown come from the previous frame, because lastBallSpeed is only updated
            // after the physics step below.
            debugText = _frameRate.ToString("0000") + " fps" + "\nBall\n  Vel: " + ballBody.LinearVelocity.X.ToString("00000") + ", " + ballBody.LinearVelocity.Y.ToString("00000") 
                + " Speed: " + (lastBallSpeed).ToString("00000") + " Speed At Goal: " + (ballSpeedAtGoal).ToString("00000") + "\n";

            // The step takes only the Milliseconds part of the elapsed time, scaled by 0.005. A 16
            // ms frame advances the simulation by 0.08.
            PhysicsSimulator.Update((gameTime.ElapsedGameTime.Milliseconds * 0.005f));
            // Both ball speeds are stored after the step, for the next frame's debug text.
            lastBallSpeed = ballBody.LinearVelocity.Length();
            lastBall2Speed = ball2Body.LinearVelocity.Length();
        }
        /// <summary>
        /// Draws the table, the ball, all rod groups, the scores and any serve prompt, all from the
        /// current geom positions.
        /// </summary>
        void DrawSingleplayerGame()
        {
            spriteBatch.Draw(tableTexture, tableRect, null, tableColor, 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, lineColor, 0, tableO, SpriteEffects.None, 0);

            // The ball's destination rectangle is anchored at the geom position with the texture's
            // size. It is rotated by the geom's rotation around ballO.
            Rectangle rect = new Rectangle((int)ballGeom.Position.X, (int)ballGeom.Position.Y, ballTexture.Width, ballTexture.Height);
            spriteBatch.Draw(ball, rect, null, Color.White, ballGeom.Rotation, ballO, SpriteEffects.None, 0);

            // Each rod group is drawn opaque when its A geom has collision response enabled, and
            // at alpha 150 otherwise. The A geom's flag also decides the look of the group's other
            // pieces.
            if (r1AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, Color.White, r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, Color.White, r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, Color.White, r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            }
            else if (!r1AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r1ATexture, r1AGeom.Position, null, new Color(255, 255, 255, 150), r1AGeom.Rotation, r1AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1BTexture, r1BGeom.Position, null, new Color(255, 255, 255, 150), r1BGeom.Rotation, r1BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r1CTexture, r1CGeom.Position, null, new Color(255, 255, 255, 150), r1CGeom.Rotation, r1COrigin, 1, SpriteEffects.None, 0);
            }

            // Groups 2 and 3 have two pieces, A and B, while groups 1 and 4 have three.
            if (r2AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, Color.White, r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, Color.White, r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            }
            else if (!r2AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r2ATexture, r2AGeom.Position, null, new Color(255, 255, 255, 150), r2AGeom.Rotation, r2AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r2BTexture, r2BGeom.Position, null, new Color(255, 255, 255, 150), r2BGeom.Rotation, r2BOrigin, 1, SpriteEffects.None, 0);
            }

            if (r3AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, Color.White, r3AGeom.Rotation, r3AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, Color.White, r3BGeom.Rotation, r3BOrigin, 1, SpriteEffects.None, 0);
            }
            else if (!r3AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r3ATexture, r3AGeom.Position, null, new Color(255, 255, 255, 150), r3AGeom.Rotation, r3AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r3BTexture, r3BGeom.Position, null, new Color(255, 255, 255, 150), r3BGeom.Rotation, r3BOrigin, 1, SpriteEffects.None, 0);
            }

            if (r4AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, Color.White, r4AGeom.Rotation, r4AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, Color.White, r4BGeom.Rotation, r4BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, Color.White, r4CGeom.Rotation, r4COrigin, 1, SpriteEffects.None, 0);
            }
            else if (!r4AGeom.CollisionResponseEnabled)
            {
                spriteBatch.Draw(r4ATexture, r4AGeom.Position, null, new Color(255, 255, 255, 150), r4AGeom.Rotation, r4AOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4BTexture, r4BGeom.Position, null, new Color(255, 255, 255, 150), r4BGeom.Rotation, r4BOrigin, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(r4CTexture, r4CGeom.Position, null, new Color(255, 255, 255, 150), r4CGeom.Rotation, r4COrigin, 1, SpriteEffects.None, 0);
            }

            // Scores are padded to three digits, with player 1's above the left corner and player
            // 2's above the right.
            spriteBatch.DrawString(font2, p1Score.ToString("000"), new Vector2(tableRect.Left + 2, tableRect.Top - 30), Color.White);
            spriteBatch.DrawString(font2, p2Score.ToString("000"), new Vector2(tableRect.Right - 45, tableRect.Top - 30), Color.White);

            // Player 1's serve label sits below the table, with the serve-controls image drawn
            // semi-transparent at the lower left.
            if (gameMode == "p1SingleplayerServing")
            {
                spriteBatch.DrawString(font3, "Player 1's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Bottom + 4), Color.White);
                spriteBatch.Draw(controlsPlayerServe, new Vector2(tableRect.Left, tableRect.Bottom - controlsPlayerServe.Height / 1.5f), new Color(255, 255, 255, 200));
            }
            // Player 2's serve label is drawn above the table, with no controls image.
            if (gameMode == "p2SingleplayerServing")
                spriteBatch.DrawString(font3, "Player 2's Serve", new Vector2(tableRect.Left + tableRect.Width / 2, tableRect.Top - 30), Color.White);
            
        }
    }
}
