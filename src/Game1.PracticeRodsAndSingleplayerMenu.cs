/*
 * Drives player one's practice session and the two single-player menus from the current and
 * previous gamepad states (player1s, lastPlayer1s). HandlePracticeRodMovements turns trigger and
 * thumbstick values into Farseer forces: it holds and launches the serve, then clamps each rod's
 * bodies to their swing limits. HandlePracticeGamePadButtons drops a fresh ball or opens the
 * in-game menu. The menu handlers move a float cursor, fMenuSelection, and switch gameMode and
 * subGameMode, while DrawSingleplayerMenu truncates that cursor into menuSelection. The handlers
 * therefore act on the item computed at the last draw.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace Foosball
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Drawing/Updating Methods
        /// <summary>
        /// Runs every practice frame. While gameMode is "p1PracticeServing" it pins the ball and
        /// waits for a serve; otherwise it moves rods 1 and 2. Each rod's B body is the reference:
        /// its offset from its origin (r1Bo, r2Bo) decides the clamping, and every body of that rod
        /// is then moved or pushed together so the rod stays rigid.
        /// </summary>
        private void HandlePracticeRodMovements(GameTime gameTime)
        {
            //left and right forces are setup like this->  Left  |  Right  |   |
            //                                             |Rod|Rod|   |   |
            //                                             |   |   |   |   |

            Vector2 player1LeftRodForce = Vector2.Zero;
            Vector2 player1RightRodForce = Vector2.Zero;

            // Triggers run 0..1, so the X force is 0..120000 in pro practice and 0..60000
            // otherwise. Stick Y runs -1..1, giving spin forces of up to 7000 (left) and 9500
            // (right) in pro mode and 4500 and 7500 otherwise, signed opposite to the stick.
            if (subGameMode == "proPractice")
            {
                player1LeftRodForce = new Vector2(120000 * (player1s.Triggers.Left - 0.0f), //L-Trigger is active, R-Trigger is active backwards
                                                  -7000 * player1s.ThumbSticks.Left.Y);      //Left thumbstick changes rod spin
                player1RightRodForce = new Vector2(120000 * (player1s.Triggers.Right - 0.0f), //R-Trigger is active, L-Trigger is active backwards
                                                   -9500 * player1s.ThumbSticks.Right.Y);     //Right thumbstick changes rod spin
            }

            else
            {
                 player1LeftRodForce = new Vector2(60000 * (player1s.Triggers.Left - 0.0f), //L-Trigger is active, R-Trigger is active backwards
                                                  -4500 * player1s.ThumbSticks.Left.Y);    
                player1RightRodForce = new Vector2(60000 * (player1s.Triggers.Right - 0.0f),//R-Trigger is active, L-Trigger is active backwards
                                                   -7500 * player1s.ThumbSticks.Right.Y);  
            }

            // Serving only holds and aims the ball; the rods are left untouched until the mode
            // changes.
            if (gameMode == "p1PracticeServing")
            {
                Vector2 force = Vector2.Zero;

                if (this.subGameMode == "proPractice")
                {
                    // Using -|Y| means tilting the stick up or down gives the same non-positive Y
                    // force. For example, stick (0.5, -0.8) gives (100000, -160000) in pro mode
                    // and (50000, -80000) in normal mode.
                    force = new Vector2(200000 * (player1s.ThumbSticks.Left.X),
                                        200000 * (-Math.Abs(player1s.ThumbSticks.Left.Y)));
                }

                //ApplyForce to ballBody so the ball has an initial direction.
                else
                    force = new Vector2(100000 * (player1s.ThumbSticks.Left.X), //Give the ball a left or right direction.
                                        100000 * (-Math.Abs(player1s.ThumbSticks.Left.Y))); //Give it an initial velocity up.

               

                    // Clearing velocity and resetting position every frame keeps the ball pinned
                    // at the bottom centre of the table until the serve. Subtracting half the
                    // texture height keeps the ball's centre just inside the bottom edge.
                    ballBody.LinearVelocity = Vector2.Zero;

                    //Hold the ball at the serving position.
                    ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left - 1, tableRect.Bottom - ballTexture.Height / 2);

                    // Only torque is applied here, because position and velocity are re-pinned
                    // each frame, so spin is the only thing that carries into the serve. Pro mode
                    // doubles the gain (12000 versus 6000), and the sign is opposite to the stick.
                    if (player1s.ThumbSticks.Right.X != 0)
                    {
                        if (this.subGameMode == "proPractice")
                        {
                            ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 12000);
                        }
                        else
                        ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 6000);
                    }
                    //check if player has pressed right shoulder, if so serve the ball
                    aim = force / 1000;
                    // aim (force scaled down by 1000) is refreshed every frame before this check.
                    // IsButtonDown is a level check, but switching gameMode to "inPracticeGame"
                    // ends the serving branch, so the force is applied only once.
                    if (player1s.IsButtonDown(Buttons.RightShoulder))
                    {
                        ballBody.ApplyForce(force);
                        this.gameMode = "inPracticeGame";
                        lastServeTime = gameTime.TotalRealTime;
                        // Serve volume grows with force. A straight-up full stick in normal mode
                        // gives length 100000, so volume is 100000/120000 ≈ 0.83; the pro value of
                        // 200000 is clamped to 1.
                        sounds.SetVolume(MathHelper.Clamp(force.Length() / 120000, 0, 1));
                        audioEngine.Update();
                        soundBank.PlayCue("serve1");
                        if (!ballRollSlow.IsPlaying)
                        {
                            ballRollSlow.Play();
                        }
                        else
                        {
                            ballRollSlow.Resume();
                        }
                    }
            }

            //PlaceHolder in case we need rods to act differently when serving
            if (this.gameMode != "p1PracticeServing")
            {
                #region Left Rod 1
                //can go -maxSwing ->+ maxSwing  

                if (r1BBody.Position.X - r1Bo.X >= maxSwingDist1.X) //can't pass positive max swing..  
                {
                    // Once B reaches the positive X limit, all three bodies are set 0.1 inside the
                    // limit and their X velocity is zeroed. Example: origin 100 and limit 50 turn
                    // a position of 151 into 149.9, so the range test below passes again and force
                    // can act on the next frame.
                    r1ABody.Position = new Vector2(r1Ao.X + maxSwingDist1.X - .1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;

                    r1BBody.Position = new Vector2(r1Bo.X + maxSwingDist1.X - .1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;

                    r1CBody.Position = new Vector2(r1Co.X + maxSwingDist1.X - .1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }

                // Mirror of the positive clamp. A reset to 0.1 inside the negative limit keeps the
                // rod within the range where X force is applied.
                if (r1BBody.Position.X - r1Bo.X <= -maxSwingDist1.X)//can't pass negative max swing..
                {

                    r1ABody.Position = new Vector2(r1Ao.X - maxSwingDist1.X + .1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;

                    r1BBody.Position = new Vector2(r1Bo.X - maxSwingDist1.X + .1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;

                    r1CBody.Position = new Vector2(r1Co.X - maxSwingDist1.X + .1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;

                }

                // The trigger force is biased by -20000 per body. With the trigger released, X is
                // 0 and each body gets -20000, pulling the rod to its negative limit. Half trigger
                // in normal mode gives 30000 - 20000 = 10000 toward positive X.
                if (r1BBody.Position.X - r1Bo.X >= -maxSwingDist1.X)
                    if (r1BBody.Position.X - r1Bo.X <= maxSwingDist1.X)
                        if (player1LeftRodForce.X != -20000)
                        {

                            r1ABody.ApplyForce(new Vector2(player1LeftRodForce.X - 20000, 0));
                            r1BBody.ApplyForce(new Vector2(player1LeftRodForce.X - 20000, 0));
                            r1CBody.ApplyForce(new Vector2(player1LeftRodForce.X - 20000, 0));
                        }
                //can't pas positive max swing                          
                if (r1BBody.Position.Y - r1Bo.Y >= maxSwingDist1.Y)
                {
                    // The Y limits clamp exactly at the limit, with no 0.1 margin. The two force
                    // checks below use strict comparisons, so a rod held at a Y limit is pushed by
                    // only one of them.
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y + maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;

                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y + maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;

                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y + maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }
                //can't pass negative swing
                if (r1BBody.Position.Y - r1Bo.Y <= -maxSwingDist1.Y)
                {
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y - maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;

                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y - maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;

                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y - maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }
               
                // These ranges overlap. Strictly between the limits both tests pass, so each body
                // receives the spin force twice per frame. At the positive limit only the first
                // test applies, and at the negative limit only the second.
                if (r1BBody.Position.Y - r1Bo.Y > -maxSwingDist1.Y)
                {
                    r1ABody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                    r1BBody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                    r1CBody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                }
                if (r1BBody.Position.Y - r1Bo.Y < maxSwingDist1.Y)
                {
                    r1ABody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                    r1BBody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                    r1CBody.ApplyForce(new Vector2(0, player1LeftRodForce.Y));
                }
                //Turn off collision response when getting in position
                if (r1BBody.Position.X - r1Bo.X < -maxSwingDist1.X + 1)
                {
                    r1AGeom.CollisionResponseEnabled = false;
                    r1BGeom.CollisionResponseEnabled = false;
                    r1CGeom.CollisionResponseEnabled = false;
                }
                else
                {
                    r1AGeom.CollisionResponseEnabled = true;
                    r1BGeom.CollisionResponseEnabled = true;
                    r1CGeom.CollisionResponseEnabled = true;
                }

                #endregion

                #region Right Rod 2

                //Offset of the rod by 20000.  Measured with nothing applied to rod.
                if (r2BBody.Position.X - r2Bo.X >= maxSwingDist2.X)
                {
                    // Rod 2 repeats rod 1's rules with maxSwingDist2 and only two bodies, A and B,
                    // clamped 0.1 inside the X limits.
                    r2ABody.Position = new Vector2(r2Ao.X + maxSwingDist2.X - .1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;

                    r2BBody.Position = new Vector2(r2Bo.X + maxSwingDist2.X - .1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }

                if (r2BBody.Position.X - r2Bo.X <= -maxSwingDist2.X)
                {

                    r2ABody.Position = new Vector2(r2Ao.X - maxSwingDist2.X + .1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;

                    r2BBody.Position = new Vector2(r2Bo.X - maxSwingDist2.X + .1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;

                }
                // The upper bound here is maxSwingDist2.X + 1 rather than the exact limit, so
                // force still applies just past the point where the clamp above resets the rod.
                if (r2BBody.Position.X - r2Bo.X >= -maxSwingDist2.X)
                    if (r2BBody.Position.X - r2Bo.X <= maxSwingDist2.X + 1)
                        if (player1RightRodForce.X != -20000)
                        {

                            r2ABody.ApplyForce(new Vector2(player1RightRodForce.X - 20000, 0));
                            r2BBody.ApplyForce(new Vector2(player1RightRodForce.X - 20000, 0));
                        }
                // The Y clamp and the overlapping spin-force tests match rod 1, so rod 2 also gets
                // its spin force twice per frame strictly between its limits.
                if (r2BBody.Position.Y - r2Bo.Y >= maxSwingDist2.Y)
                {
                    r2ABody.Position = new Vector2(r2ABody.Position.X, r2Ao.Y + maxSwingDist2.Y);
                    r2ABody.LinearVelocity.Y = 0;

                    r2BBody.Position = new Vector2(r2BBody.Position.X, r2Bo.Y + maxSwingDist2.Y);
                    r2BBody.LinearVelocity.Y = 0;
                }
                if (r2BBody.Position.Y - r2Bo.Y <= -maxSwingDist2.Y)
                {
                    r2ABody.Position = new Vector2(r2ABody.Position.X, r2Ao.Y - maxSwingDist2.Y);
                    r2ABody.LinearVelocity.Y = 0;

                    r2BBody.Position = new Vector2(r2BBody.Position.X, r2Bo.Y - maxSwingDist2.Y);
                    r2BBody.LinearVelocity.Y = 0;
                }
                if (r2BBody.Position.Y - r2Bo.Y > -maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, player1RightRodForce.Y));
                    r2BBody.ApplyForce(new Vector2(0, player1RightRodForce.Y));
                }
                if (r2BBody.Position.Y - r2Bo.Y < maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, player1RightRodForce.Y));
                    r2BBody.ApplyForce(new Vector2(0, player1RightRodForce.Y));
                }
                // As for rod 1, the geoms only collide once the rod is more than one unit away
                // from its negative X limit.
                if (r2BBody.Position.X - r2Bo.X < -maxSwingDist2.X + 1)
                {
                    r2AGeom.CollisionResponseEnabled = false;
                    r2BGeom.CollisionResponseEnabled = false;
                } 
                else
                {
                    r2AGeom.CollisionResponseEnabled = true;
                    r2BGeom.CollisionResponseEnabled = true;
                }
                #endregion
            }
        }


        /// <summary>
        /// Handles practice buttons outside the rod controls. Y drops a new ball in from the right
        /// side; Start opens the in-game practice menu.
        /// </summary>
        private void HandlePracticeGamePadButtons()
        {

            // Acting on the frame Y goes from pressed to released means one press gives exactly
            // one new ball, however long it is held.
            if (player1s.Buttons.Y == ButtonState.Released && lastPlayer1s.Buttons.Y == ButtonState.Pressed)
            {
                Random rand = new Random();

                // The ball is placed one sixth of the table width in from the right edge at
                // mid-height. Forces, torque and impulse are cleared first so only the random push
                // below acts on it.
                ballBody.Position = new Vector2(tableRect.Right - tableRect.Width / 6, tableRect.Height / 2 + tableRect.Top);
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.ClearForce();
                ballBody.ClearTorque();
                ballBody.ClearImpulse();

                // NextDouble is in [0,1), so (int)(x*4) is 0..3 and dir is -2..1. Two values are
                // negative and two are non-negative, so left and right are equally likely.
                // Example: 0.6 gives 2.4, which truncates to 2, giving dir 0 and a rightward push.
                int dir = (int)(rand.NextDouble() * 4) - 2;
                if (dir >= 0)
                {
                    // Horizontal magnitude is 40000..90000 and vertical is -30000..30000, so the
                    // ball always leaves sideways with a random slant.
                    ballBody.ApplyForce(new Vector2((float)(rand.NextDouble() * 50000 + 40000), (float)(rand.NextDouble() * 60000 - 30000)));
                }
                if (dir < 0)
                {
                    ballBody.ApplyForce(new Vector2((float)-(rand.NextDouble() * 50000 + 40000), (float)(rand.NextDouble() * 60000 - 30000)));
                }

                sounds.SetVolume(1);
                audioEngine.Update();
                soundBank.PlayCue("serve1");
                if (!ballRollSlow.IsPlaying)
                {
                    ballRollSlow.Play();
                }
                else
                {
                    ballRollSlow.Resume();
                }
                // The mode is set to "inPracticeGame" directly, so a Y press during serving skips
                // the serve.
                this.gameMode = "inPracticeGame";
            }

            //Main Menu button, currently just Start button
            if (player1s.Buttons.Start == ButtonState.Pressed)
            {
                //stopping the roll loop!!! :)
                if (ballRollSlow.IsPlaying)
                {
                    ballRollSlow.Pause();
                }

                // Unlike Y, Start is a level check. The mode being left is stored in lastGameMode
                // before switching, and the volume drops to 0.75 while the menu is open.
                this.lastGameMode = gameMode;
                sounds.SetVolume(.75f);

                this.gameMode = "ingamePracticeMenu";
            }
        }

        /// <summary>
        /// Handles input for the Normal/Pro menu. Presses count only on the frame a button goes
        /// down (down now, up in lastPlayer1s). The cursor is the float fMenuSelection, moved at
        /// most once per 200 ms of real time.
        /// </summary>
        private void HandleSingleplayerMenu(GameTime gameTime)
        {
            // In trial mode, Normal Mode is locked, and X on it opens the marketplace. This only
            // happens when a gamer is signed in on player1i, because SignedInGamers returns null
            // otherwise.
            if (player1s.IsButtonDown(Buttons.X) && lastPlayer1s.IsButtonUp(Buttons.X) && menuSelection == 1 && IsTrialMode)
            {
                var gamer = Gamer.SignedInGamers[player1i];

                if (gamer != null)
                {
                    Guide.ShowMarketplace(player1i);
                }
            }

            // Item 1 only proceeds outside trial mode; item 2 (pro) proceeds in either mode. Both
            // go to the CPU menu with a different subGameMode.
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)) //v0.3.8 changed from Start (PC Testing, Easier w 360 Controller) to A for easier access back to main menu
            {
                soundBank.PlayCue("playerHit1");
                if (menuSelection == 1 && !IsTrialMode)
                {
                    this.gameMode = "singleplayerCPUMenu";
                    this.subGameMode = "normalSingleplayer";
                    // Copying the current state into lastPlayer1s means the same A press does not
                    // count as a fresh press in the next menu. The cursor is reset to 1.9, which
                    // truncates to item 1.
                    this.lastPlayer1s = player1s;
                    this.menuSelection = 1;
                    this.fMenuSelection = 1.9f;
                }
                if (menuSelection == 2)//select pro mode, set game mode to cpu menu
                {
                    this.gameMode = "singleplayerCPUMenu";
                    this.subGameMode = "proSingleplayer";
                    this.lastPlayer1s = player1s;
                    this.menuSelection = 1;
                    this.fMenuSelection = 1.9f;
                }

            }
            // B returns to the main menu and resets the cursor the same way.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                this.gameMode = "mainMenu";
                this.lastPlayer1s = player1s;
                this.menuSelection = 1;
                this.fMenuSelection = 1.9f;
            }

            // The D-pad and a stick deflection beyond 0.1 both step the cursor. While held, the
            // 200 ms gate against lastMenuChangeTime gives at most five steps a second.
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // The wrap keeps the truncated value in 1..2. For example, 1.9 becomes 2.9 (item 2)
            // and then 3.9, which wraps to 1. Going up from 1.9 gives 0.9, which wraps to 2.99999
            // (item 2).
            if (fMenuSelection > 2.99999)
            { fMenuSelection = 1; }
            if (fMenuSelection < 1)
            { fMenuSelection = 2.99999f; }
        }

        /// <summary>
        /// Draws the Normal/Pro menu and is also where menuSelection is derived, by truncating
        /// fMenuSelection. The previous value is saved in lastMenuSelection. Unselected items are
        /// drawn first, then the buttons, then the highlighted item.
        /// </summary>
        private void DrawSingleplayerMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            // The table and its lines are drawn with alpha 50 as a faint backdrop behind the text.
            spriteBatch.Draw(tableTexture, tableRect, null,
                          new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50),
                          0.0f, tableO, SpriteEffects.None, 0.0f);

            //Draw Lines on Table
            spriteBatch.Draw(tableLines, tableRect, null,
                          new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50),
                          0.0f, tableO, SpriteEffects.None, 0.0f);

            //Draw Title
            spriteBatch.DrawString(font4, "Single Player",
                            new Vector2(tableRect.Left + tableRect.Width/2 -font4.MeasureString("Single Player").X/2,
                            tableRect.Top),
                            Color.White);

            //Draw unselected menu strings
            if (!IsTrialMode)
            {
                // Items are centred by subtracting half their measured width. They sit at
                // backbuffer height / 3.5 plus 50 and plus 100; for example, at a height of 720
                // that gives rows at about 255.7 and 305.7.
                if (menuSelection != 1)
                    spriteBatch.DrawString(font5, "Normal Mode",
                                    new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Normal Mode").X/2)),
                                                graphics.PreferredBackBufferHeight / 3.5f + 50),
                                    Color.White);
                if (menuSelection != 2)
                spriteBatch.DrawString(font5, "Pro Mode",
                                    new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Pro Mode").X / 2)),
                                                graphics.PreferredBackBufferHeight / 3.5f + 100),
                                    Color.White);
            }

            // In trial mode, Normal Mode is drawn with alpha 75 to mark it as locked, while Pro
            // Mode is drawn normally.
            if (IsTrialMode)
            {
                if (menuSelection != 1)
                    spriteBatch.DrawString(font5, "Normal Mode",
                                    new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Normal Mode").X / 2)),
                                                graphics.PreferredBackBufferHeight / 3.5f + 50),
                                    new Color(255, 255, 255, 75));
                if (menuSelection != 2)
                    spriteBatch.DrawString(font5, "Pro Mode",
                                    new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Pro Mode").X / 2)),
                                                graphics.PreferredBackBufferHeight / 3.5f + 100),
                                    Color.White);
            }
            DrawMenuButtons(spriteBatch);

            //Draw Selected choice
            if (!IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    // The selected item is drawn at scale 1.5. Subtracting 1.5 × half its width
                    // keeps it centred at the larger size, and it is raised 6 pixels to offset the
                    // taller text.
                    spriteBatch.DrawString(font5, "Normal Mode",
                     new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Normal Mode").X*1.5f / 2)),
                                     graphics.PreferredBackBufferHeight / 3.5f + 50-6),
                     Color.Yellow,
                     0,
                     Vector2.Zero,
                     1.5f,
                     SpriteEffects.None,
                     0);
                    DrawInfoLabel(spriteBatch, "Play at normal speeds");
                }
                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "Pro Mode",
                     new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Pro Mode").X * 1.5f / 2)),
                                     graphics.PreferredBackBufferHeight / 3.5f + 100-6),
                     Color.Yellow,
                     0,
                     Vector2.Zero,
                     1.5f,
                     SpriteEffects.None,
                     0);
                    DrawInfoLabel(spriteBatch, "Play a high-intensity game");
                }
            }

            if (IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    // The locked Normal Mode highlight uses translucent yellow, and its info label
                    // points to the X purchase handled in HandleSingleplayerMenu.
                    spriteBatch.DrawString(font5, "Normal Mode",
                     new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Normal Mode").X * 1.5f / 2)),
                                     graphics.PreferredBackBufferHeight / 3.5f + 50-6),
                     new Color(255, 255, 0, 100),
                     0,
                     Vector2.Zero,
                     1.5f,
                     SpriteEffects.None,
                     0);
                    DrawInfoLabel(spriteBatch, "Available in the full version!  Press X to buy now.");
                }
                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "Pro Mode",
                     new Vector2((graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Pro Mode").X * 1.5f / 2)),
                                     graphics.PreferredBackBufferHeight / 3.5f + 100-6),
                     Color.Yellow,
                     0,
                     Vector2.Zero,
                     1.5f,
                     SpriteEffects.None,
                     0);
                    DrawInfoLabel(spriteBatch, "Play a high-intensity game");
                }
            }
        }

        /// <summary>
        /// Handles the difficulty menu, which has three items: easy, medium and hard. It uses the
        /// same edge-triggered presses and the same 200 ms cursor stepping as the Normal/Pro menu.
        /// </summary>
        private void HandleSingleplayerCPUMenu(GameTime gameTime)
        {
            

            if (player1s.IsButtonDown(Buttons.X) && lastPlayer1s.IsButtonUp(Buttons.X))
            {
                // In trial mode, items 2 and 3 (medium and hard) are locked, so X on them opens
                // the marketplace when a gamer is signed in on player1i.
                if (menuSelection == 2 || menuSelection == 3)
                {
                    if (IsTrialMode)
                    {
                        var gamer = Gamer.SignedInGamers[player1i];

                        if (gamer != null)
                        {
                            Guide.ShowMarketplace(player1i);
                        }
                    }
                }
            }

            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)) //v0.3.8 changed from Start (PC Testing, Easier w 360 Controller) to A for easier access back to main menu
            {
                soundBank.PlayCue("playerHit1");
                // Easy is available in any mode; medium and hard need the full version. Each
                // choice sets difficulty and moves on to the scoring menu with the cursor reset to
                // 1.9.
                if (menuSelection == 1)
                {
                    this.gameMode = "singleplayerScoringMenu";
                    this.difficulty = "easy";
                    this.lastPlayer1s = player1s;
                    this.menuSelection = 1;
                    this.fMenuSelection = 1.9f;
                }
                if (menuSelection == 2 && !IsTrialMode)//select medium
                {
                    this.gameMode = "singleplayerScoringMenu";
                    this.difficulty = "medium";
                    this.lastPlayer1s = player1s;
                    this.menuSelection = 1;
                    this.fMenuSelection = 1.9f;
                }
                if (menuSelection == 3 && !IsTrialMode)//select hard
                {
                    this.gameMode = "singleplayerScoringMenu";
                    this.difficulty = "hard";
                    this.lastPlayer1s = player1s;
                    this.menuSelection = 1;
                    this.fMenuSelection = 1.9f;
                }

            }
            // B goes back to the Normal/Pro menu without clearing subGameMode.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B)) //back
            {
                soundBank.PlayCue("goalMedium2");
                this.gameMode = "singleplayerMenu";
                this.lastPlayer1s = player1s;
                this.menuSelection = 1;
                this.fMenuSelection = 1.9f;
            }

            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // The wrap keeps the truncated cursor in 1..3. Stepping down from 3.9 wraps to 1, and
            // stepping up from 1.9 gives 0.9, which becomes 3.99999 (item 3).
            if (fMenuSelection > 3.99999)
            { fMenuSelection = 1; }
            if (fMenuSelection < 1)
            { fMenuSelection = 3.99999f; }
        }
        #endregion
    }
}
