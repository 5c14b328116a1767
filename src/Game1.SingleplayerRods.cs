/*
 * Turns one gamepad's input and the ball's position into forces on the four foosball rods of a
 * single-player match, and runs the serve for each side. The first method has four steps. It picks
 * kick and tracking multipliers from the mode and difficulty strings. It builds one force per rod:
 * rods 1 and 2 from the triggers and thumbsticks, rods 3 and 4 from where the ball is. It then
 * clamps each rod to its swing range around its rest position, applies the forces, and switches
 * collision on or off by how far the rod sits from one X limit. While gameMode names a serve, the
 * ball is held at its serving spot each frame and the serving side's rods are skipped, until the
 * serve sets gameMode to "inSingleplayerGame". The second method saves gameMode in lastGameMode
 * and switches to the in-game menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Foosball
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Only the computer serve reads gameTime, comparing TotalRealTime with nextServeTime.
        /// Every rod force is rebuilt from zero on each call, so a rod whose conditions all fail
        /// gets no input-driven force on that axis this frame.
        /// </summary>
        private void HandleSingleplayerRodMovements(GameTime gameTime)
        {
            // force is the player's serve force. r1Force to r4Force are the per-rod forces: X
            // drives the kick swing and Y slides the rod. If the mode matches neither block below,
            // all stay zero. The player rods then feel only the fixed -20000 X pull and the
            // computer rods only +20000.
            Vector2 force, r1Force, r2Force, r3Force, r4Force;
            force = r1Force = r2Force = r3Force = r4Force = Vector2.Zero;
            // kickMultiplier scales the computer's kick force and trackingMultiplier scales how
            // hard it tracks the ball. Both stay 0 for any mode or difficulty not listed, so rods 3
            // and 4 get no force at all.
            float kickMultiplier = 0f;
            float trackingMultiplier = 0f;
            // Pro and normal use the same multiplier table. Pro differs only through the larger
            // gains and kick forces further down. For example, hard pro kicks with 80000 × 2.3 =
            // 184000, against 40000 × 2.3 = 92000 in normal.
            if (subGameMode == "proSingleplayer")
            {
                if (difficulty == "easy")
                {
                    kickMultiplier = 0.8f;
                    trackingMultiplier = 0.7f;
                }
                if (difficulty == "medium")
                {
                    kickMultiplier = 1.2f;
                    trackingMultiplier = .9f;
                }
                if (difficulty == "hard")
                {
                    kickMultiplier = 2.3f;
                    trackingMultiplier = 2f;
                }
            }
            
            // The same scale as pro mode: "easy" gets the smallest multipliers (0.8 and 0.7) and
            // "hard" the largest (2.3 and 2).
            if (subGameMode == "normalSingleplayer")
            {
                if (difficulty == "easy")
                {
                    kickMultiplier = 0.8f;
                    trackingMultiplier = 0.7f;
                }
                if (difficulty == "medium")
                {
                    kickMultiplier = 1.2f;
                    trackingMultiplier = .9f;
                }
                if (difficulty == "hard")
                {
                    kickMultiplier = 2.3f;
                    trackingMultiplier = 2f;
                }
            }
            

            // Normal mode gives the player smaller gains. It also gives the computer smaller
            // tracking gains (3 and 10) and a smaller kick (40000), with a wider 40-unit vertical
            // kick window.
            if (subGameMode == "normalSingleplayer")
            {
                // XNA triggers run from 0 to 1, so the kick force X is 0 to 60000. Stick Y is
                // positive when pushed up, and the minus sign turns that into negative screen Y.
                // Rod 1 follows the left trigger and stick, rod 2 the right ones.
                r1Force = new Vector2(60000f * (player1s.Triggers.Left - 0f), -4500f * player1s.ThumbSticks.Left.Y);
                // Rod 2 slides harder per unit of stick than rod 1 (7500 against 4500). Full right
                // trigger with the stick half down gives (60000, 3750).
                r2Force = new Vector2(60000f * (player1s.Triggers.Right - 0f), -7500f * player1s.ThumbSticks.Right.Y);
                // Rod 3 tracks the ball with the man chosen by which half of the table the ball is
                // in. In the lower half the gap is taken to r3A, in the upper half to r3B. The
                // rod's Y force is that gap times 3 times trackingMultiplier. For example, a
                // 100-unit gap at trackingMultiplier 0.9 gives 270.
                if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3BBody.Position.Y)
                {
                    r3Force = new Vector2(0, ((ballBody.Position.Y - r3ABody.Position.Y) * 3) * trackingMultiplier);
                }
                // The four conditions compare against different men, so at exact equality none of
                // them may match, and r3Force then keeps its previous value or stays at zero.
                if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3BBody.Position.Y)
                {
                    r3Force = new Vector2(0, ((-ballBody.Position.Y + r3ABody.Position.Y) * 3) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3ABody.Position.Y)
                {
                    r3Force = new Vector2(0, ((ballBody.Position.Y - r3BBody.Position.Y) * 3) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3ABody.Position.Y)
                {
                    r3Force = new Vector2(0, ((-ballBody.Position.Y + r3BBody.Position.Y) * 3) * trackingMultiplier);
                }
                // Kick test per man: the ball must be 10 to 50 units to the man's smaller-X side
                // and within 40 units of it vertically. Example: a man at (500, 200) and the ball
                // at (470, 230) give gaps of 30 and 30, so r3Force.X becomes 40000 ×
                // kickMultiplier. Both men set the same value, so two matches do not add.
                if ((r3ABody.Position.X - ballBody.Position.X) < 50 && (r3ABody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r3ABody.Position.Y) < 40)
                {
                    r3Force.X = 40000 * kickMultiplier;
                }
                if ((r3BBody.Position.X - ballBody.Position.X) < 50 && (r3BBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r3BBody.Position.Y) < 40)
                {
                    r3Force.X = 40000 * kickMultiplier;
                }
                // Rod 4 tracks by thirds of the table. The top third uses r4A with gain 10, the
                // middle third r4B with gain 3, the bottom third r4C with gain 10. Within each
                // band the sign flips on whether the ball is above or below another man: r4B in
                // the outer bands, r4C in the middle. Example: top band, ball Y 80, r4A 60, r4B
                // 150, medium difficulty gives (80 − 60) × 10 × 0.9 = 180.
                if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4ABody.Position.Y) * 10) * trackingMultiplier);
                }
                if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4ABody.Position.Y) * 10) * trackingMultiplier);
                }
                // The middle band is strictly between the two third lines. A ball exactly on a
                // line falls into the outer band's <= or >= test. Example: ball Y 300, r4B 250,
                // r4C 400, trackingMultiplier 2. The ball's Y is less than r4C's, so the force is
                // (300 − 250) × 3 × 2 = 300.
                if (ballBody.Position.Y < tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r4CBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4BBody.Position.Y) * 3) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r4CBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4BBody.Position.Y) * 3) * trackingMultiplier);
                }
                if (ballBody.Position.Y >= tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y < r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4CBody.Position.Y) * 10) * trackingMultiplier);
                }
                if (ballBody.Position.Y >= tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4CBody.Position.Y) * 10) * trackingMultiplier);
                }
                // Three men are checked with the same 10-to-50 and 40-unit window. All set the
                // same kick value, so one match or three give the same force.
                if ((r4ABody.Position.X - ballBody.Position.X) < 50 && (r4ABody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4ABody.Position.Y) < 40)
                {
                    r4Force.X = 40000 * kickMultiplier;
                }
                if ((r4BBody.Position.X - ballBody.Position.X) < 50 && (r4BBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4BBody.Position.Y) < 40)
                {
                    r4Force.X = 40000 * kickMultiplier;
                }
                if ((r4CBody.Position.X - ballBody.Position.X) < 50 && (r4CBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4CBody.Position.Y) < 40)
                {
                    r4Force.X = 40000 * kickMultiplier;
                }

            }
            // Pro mode doubles the player's kick force to 120000 per full trigger. The computer
            // tracks five times harder on rod 3 (15 against 3) and in rod 4's middle band (15
            // against 3), and four times harder in rod 4's outer bands (40 against 10). It kicks
            // only when the ball is within 20 units vertically of a man, not 40.
            if (subGameMode == "proSingleplayer")
            {
                r1Force = new Vector2(120000f * (player1s.Triggers.Left - 0f), -7000f * player1s.ThumbSticks.Left.Y);
                r2Force = new Vector2(120000f * (player1s.Triggers.Right - 0f), -9500f * player1s.ThumbSticks.Right.Y);
                // Example at hard (trackingMultiplier 2): a 10-unit gap gives 10 × 15 × 2 = 300.
                // Normal mode needs a 50-unit gap to reach the same force.
                if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3BBody.Position.Y)
                {
                    r3Force = new Vector2(0, ((ballBody.Position.Y - r3ABody.Position.Y) * 15) * trackingMultiplier);
                }
                if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3BBody.Position.Y)
                {
                    r3Force = new Vector2(0, ((-ballBody.Position.Y + r3ABody.Position.Y) * 15) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3ABody.Position.Y)
                {
                    r3Force = new Vector2(0, ((ballBody.Position.Y - r3BBody.Position.Y) * 15) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3ABody.Position.Y)
                {
                    r3Force = new Vector2(0, ((-ballBody.Position.Y + r3BBody.Position.Y) * 15) * trackingMultiplier);
                }
                // At medium (1.2) the kick is 96000, which reaches rod 3 as -96000 + 20000 =
                // -76000.
                if ((r3ABody.Position.X - ballBody.Position.X) < 50 && (r3ABody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r3ABody.Position.Y) < 20)
                {
                    r3Force.X = 80000 * kickMultiplier;
                }
                if ((r3BBody.Position.X - ballBody.Position.X) < 50 && (r3BBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r3BBody.Position.Y) < 20)
                {
                    r3Force.X = 80000 * kickMultiplier;
                }
                if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4ABody.Position.Y) * 40) * trackingMultiplier);
                }
                if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4ABody.Position.Y) * 40) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r4CBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4BBody.Position.Y) * 15) * trackingMultiplier);
                }
                if (ballBody.Position.Y < tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r4CBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4BBody.Position.Y) * 15) * trackingMultiplier);
                }
                if (ballBody.Position.Y >= tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y < r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, (-(ballBody.Position.Y - r4CBody.Position.Y) * 40) * trackingMultiplier);
                }
                if (ballBody.Position.Y >= tableRect.Bottom - (tableRect.Height / 3) && ballBody.Position.Y > r4BBody.Position.Y)
                {
                    r4Force = new Vector2(0, ((ballBody.Position.Y - r4CBody.Position.Y) * 40) * trackingMultiplier);
                }
                if ((r4ABody.Position.X - ballBody.Position.X) < 50 && (r4ABody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4ABody.Position.Y) < 20)
                {
                    r4Force.X = 80000 * kickMultiplier;
                }
                if ((r4BBody.Position.X - ballBody.Position.X) < 50 && (r4BBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4BBody.Position.Y) < 20)
                {
                    r4Force.X = 80000 * kickMultiplier;
                }
                if ((r4CBody.Position.X - ballBody.Position.X) < 50 && (r4CBody.Position.X - ballBody.Position.X) > 10 && Math.Abs(ballBody.Position.Y - r4CBody.Position.Y) < 20)
                {
                    r4Force.X = 80000 * kickMultiplier;
                }
            }
            // The player's serve runs every frame while waiting. The ball stays held at the bottom
            // middle until the right shoulder is pressed.
            if (gameMode == "p1SingleplayerServing")
            {
                if (subGameMode == "proSingleplayer")
                {
                    // Y uses the negated absolute stick Y, so the serve goes up the table or
                    // straight sideways whichever way the stick tilts vertically. Example in pro
                    // mode with the stick at (0.5, -0.8): force (100000, -160000). In any other
                    // sub-mode force stays zero.
                    force = new Vector2(200000 * player1s.ThumbSticks.Left.X, 200000 * -Math.Abs(player1s.ThumbSticks.Left.Y));
                }
                if (subGameMode == "normalSingleplayer")
                {
                    force = new Vector2(100000 * player1s.ThumbSticks.Left.X, 100000 * -Math.Abs(player1s.ThumbSticks.Left.Y));
                }
                // The ball is cleared and repositioned every frame, so it cannot drift from
                // collisions or leftover motion while the player aims.
                ballBody.LinearVelocity = Vector2.Zero;
                // Half the ball texture's height above the bottom edge, one unit left of center.
                // This mirrors the computer serve's +1 from the top edge.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left - 1, tableRect.Bottom - ballTexture.Height / 2);
                // The right stick adds spin while aiming. Torque is applied on each frame the
                // stick is off center, twice as strong in pro, and pushing right gives negative
                // torque.
                if (player1s.ThumbSticks.Right.X != 0)
                {
                    if (subGameMode == "proSingleplayer")
                    {
                        ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 12000);
                    }
                    else
                    {
                        ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 6000);
                    }
                }

                // The launch reads the button's current state. Because gameMode changes here,
                // later frames skip this block, so holding the button applies the force only once.
                if (player1s.IsButtonDown(Buttons.RightShoulder))
                {
                    ballBody.ApplyForce(force);
                    gameMode = "inSingleplayerGame";
                    // Volume scales with the serve force; 120000 or more is full volume. Example:
                    // normal mode with the stick at (0.6, 0.8) gives force (60000, -80000), length
                    // 100000, volume about 0.83.
                    sounds.SetVolume(MathHelper.Clamp(force.Length() / 120000, 0f, 1f));
                    audioEngine.Update();
                    soundBank.PlayCue("serve1");
                    // Starts the rolling sound when it is not playing, otherwise calls Resume.
                    // That pairs with the Pause done when the menu opens.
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
            // Player rods are skipped only while the player is serving. The serve above switches
            // gameMode on its launch frame, so these rods already move in that frame.
            if (gameMode != "p1SingleplayerServing")
            {
                #region p1 swing limits and application
                //p1 rod swings left or right
                if (r1BBody.Position.X - r1Bo.X >= maxSwingDist1.X)
                {
                    // The middle man's offset from its rest position r1Bo sets the limit for the
                    // whole rod, and all three men move together. Snapping 0.1 inside the limit
                    // keeps the offset inside the range test below, so the trigger force still
                    // applies next frame. Example: rest X 100 and limit 30 mean a reach of 131
                    // puts B at 129.9 with X velocity 0.
                    r1ABody.Position = new Vector2(r1Ao.X + maxSwingDist1.X - 0.1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X + maxSwingDist1.X - 0.1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X + maxSwingDist1.X - 0.1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }
                // The same snap at the back limit, 0.1 inside. The constant -20000 pull leaves an
                // idle rod here.
                if (r1BBody.Position.X - r1Bo.X <= -(maxSwingDist1.X))
                {
                    r1ABody.Position = new Vector2(r1Ao.X - maxSwingDist1.X + 0.1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X - maxSwingDist1.X + 0.1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X - maxSwingDist1.X + 0.1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }
                // The applied X force is the trigger force minus 20000. A released trigger pulls
                // the rod back with -20000, and a full trigger pushes forward with 40000 in normal
                // mode or 100000 in pro.
                if (r1BBody.Position.X - r1Bo.X >= -(maxSwingDist1.X) && r1BBody.Position.X - r1Bo.X <= maxSwingDist1.X && r1Force.X != -20000)
                {
                    r1ABody.ApplyForce(new Vector2((r1Force.X - 20000), 0));
                    r1BBody.ApplyForce(new Vector2((r1Force.X - 20000), 0));
                    r1CBody.ApplyForce(new Vector2((r1Force.X - 20000), 0));
                }

                //p1 rod swings up or down
                if (r1BBody.Position.Y - r1Bo.Y >= maxSwingDist1.Y)
                {
                    // The vertical limit snaps exactly to the edge, without the 0.1 margin used
                    // for X.
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y + maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;
                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y + maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;
                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y + maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }
                if (r1BBody.Position.Y - r1Bo.Y <= -maxSwingDist1.Y)
                {
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y - maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;
                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y - maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;
                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y - maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }

               
                // Inside the range both this test and the next hold, so r1Force.Y goes on twice
                // per frame; for example, -4500 becomes -9000. At either snapped limit only one of
                // the two holds.
                if (r1BBody.Position.Y - r1Bo.Y > -maxSwingDist1.Y)
                    {
                        r1ABody.ApplyForce(new Vector2(0, r1Force.Y));
                        r1BBody.ApplyForce(new Vector2(0, r1Force.Y));
                        r1CBody.ApplyForce(new Vector2(0, r1Force.Y));
                    }
                    if (r1BBody.Position.Y - r1Bo.Y < maxSwingDist1.Y)
                    {
                        r1ABody.ApplyForce(new Vector2(0, r1Force.Y));
                        r1BBody.ApplyForce(new Vector2(0, r1Force.Y));
                        r1CBody.ApplyForce(new Vector2(0, r1Force.Y));
                    }
                

                //Hit Box Enabling/Disabling
                if (r1BBody.Position.X - r1Bo.X < -maxSwingDist1.X + 1)
                {
                    // Within 1 unit of the back limit the men let the ball pass. An idle rod rests
                    // at -limit + 0.1, so it blocks nothing until the trigger moves it at least
                    // 0.9 units forward. Example: limit 30 gives offset -29.9 (collision off) at
                    // rest and -28.5 (on) after a small push.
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

                #region p2 swing limits and application
                //p2 rod swings left or right
                if (r2BBody.Position.X - r2Bo.X >= maxSwingDist2.X)
                {
                    // Rod 2 has two men and uses maxSwingDist2, the same limits as the computer's
                    // rod 3. Rods 1 and 4 share maxSwingDist1.
                    r2ABody.Position = new Vector2(r2Ao.X + maxSwingDist2.X - 0.1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X + maxSwingDist2.X - 0.1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }
                if (r2BBody.Position.X - r2Bo.X <= -(maxSwingDist2.X))
                {
                    r2ABody.Position = new Vector2(r2Ao.X - maxSwingDist2.X + 0.1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X - maxSwingDist2.X + 0.1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }
                // Same drive as rod 1, but from the right trigger: released gives -20000 toward
                // the back limit.
                if (r2BBody.Position.X - r2Bo.X >= -(maxSwingDist2.X) && r2BBody.Position.X - r2Bo.X <= maxSwingDist2.X + 1 && r2Force.X != -20000)
                {
                    r2ABody.ApplyForce(new Vector2((r2Force.X - 20000), 0));
                    r2BBody.ApplyForce(new Vector2((r2Force.X - 20000), 0));
                }

                //p2 rod swings up or down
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
                // As on rod 1, the Y force is applied twice per frame inside the range and once at
                // a limit.
                if (r2BBody.Position.Y - r2Bo.Y > -maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, r2Force.Y));
                    r2BBody.ApplyForce(new Vector2(0, r2Force.Y));
                }
                if (r2BBody.Position.Y - r2Bo.Y < maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, r2Force.Y));
                    r2BBody.ApplyForce(new Vector2(0, r2Force.Y));
                }

                //Hit Box Enabling/Disabling
                if (r2BBody.Position.X - r2Bo.X < -maxSwingDist2.X + 1)
                {
                    // Same rule as rod 1: collision is off while the middle man sits within 1 unit
                    // of the back limit.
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

            //Single player serve
            if (gameMode == "p2SingleplayerServing")
            {
                // A new Random is built on every waiting frame. Its draws only take effect on the
                // frame the serve fires.
                Random random = new Random();
                // X runs from 0 to -200000 and Y from 0 to +200000. The computer therefore serves
                // toward smaller X and down toward the bottom edge, where the player's serve
                // starts. Example: draws of 0.3 and 0.4 give (-60000, 80000).
                Vector2 serveForce = new Vector2(200000 * ((float)(random.NextDouble()) * -1), 200000 * Math.Abs((float)(random.NextDouble()) * 1));
                ballBody.LinearVelocity = Vector2.Zero;
                // The ball is held at the top middle, one unit right of center and half the ball
                // texture's height below the top edge.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left + 1, tableRect.Top + ballTexture.Height / 2);
                // The same spin is applied on every waiting frame.
                ballBody.ApplyTorque(3000);
                // The delay is measured on TotalRealTime. Once it passes nextServeTime, the serve
                // fires on this frame and gameMode leaves the serve.
                if (gameTime.TotalRealTime > nextServeTime)
                {
                    ballBody.ApplyForce(serveForce);
                    gameMode = "inSingleplayerGame";
                    // Same volume rule as the player serve: the example force (-60000, 80000) has
                    // length 100000, giving a volume of about 0.83.
                    sounds.SetVolume(MathHelper.Clamp(serveForce.Length() / 120000, 0f, 1f));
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
            // Computer rods are skipped only while the computer serves. They still run on its
            // launch frame, because gameMode has changed above.
            if (gameMode != "p2SingleplayerServing")
            {
                #region p3 swing limits and application
                //p3 rod swings left or right
                if (r3BBody.Position.X - r3Bo.X >= maxSwingDist2.X)
                {
                    // Rod 3 uses maxSwingDist2 like rod 2, with the same 0.1 inward snap at both X
                    // limits.
                    r3ABody.Position = new Vector2(r3Ao.X + maxSwingDist2.X - 0.1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X + maxSwingDist2.X - 0.1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }
                if (r3BBody.Position.X - r3Bo.X <= -(maxSwingDist2.X))
                {
                    r3ABody.Position = new Vector2(r3Ao.X - maxSwingDist2.X + 0.1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X - maxSwingDist2.X + 0.1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }
                if (r3BBody.Position.X - r3Bo.X >= -(maxSwingDist2.X) && r3BBody.Position.X - r3Bo.X <= maxSwingDist2.X && r3Force.X != -20000)
                {
                    // The opposing rods face the other way, so the X force is negated. At rest
                    // this gives +20000, which pulls the rod back. A kick of 40000 at kickMultiplier
                    // 1.2 gives -28000, which swings it toward the player's goal.
                    r3ABody.ApplyForce(new Vector2(-(r3Force.X) + 20000, 0));
                    r3BBody.ApplyForce(new Vector2(-(r3Force.X) + 20000, 0));
                }

                //p3 rod swings up or down
                if (r3BBody.Position.Y - r3Bo.Y >= maxSwingDist2.Y)
                {
                    r3ABody.Position = new Vector2(r3ABody.Position.X, r3Ao.Y + maxSwingDist2.Y);
                    r3ABody.LinearVelocity.Y = 0;
                    r3BBody.Position = new Vector2(r3BBody.Position.X, r3Bo.Y + maxSwingDist2.Y);
                    r3BBody.LinearVelocity.Y = 0;
                }
                if (r3BBody.Position.Y - r3Bo.Y <= -maxSwingDist2.Y)
                {
                    r3ABody.Position = new Vector2(r3ABody.Position.X, r3Ao.Y - maxSwingDist2.Y);
                    r3ABody.LinearVelocity.Y = 0;
                    r3BBody.Position = new Vector2(r3BBody.Position.X, r3Bo.Y - maxSwingDist2.Y);
                    r3BBody.LinearVelocity.Y = 0;
                }
                // Y forces are applied twice inside the range as on the player rods. This doubles
                // the tracking output: the 270 from the normal-mode example becomes 540.
                if (r3BBody.Position.Y - r3Bo.Y > -maxSwingDist2.Y)
                {
                    r3ABody.ApplyForce(new Vector2(0, r3Force.Y));
                    r3BBody.ApplyForce(new Vector2(0, r3Force.Y));
                }
                if (r3BBody.Position.Y - r3Bo.Y < maxSwingDist2.Y)
                {
                    r3ABody.ApplyForce(new Vector2(0, r3Force.Y));
                    r3BBody.ApplyForce(new Vector2(0, r3Force.Y));
                }

                //Hit Box Enabling/Disabling
                if (r3Bo.X - r3BBody.Position.X > (-maxSwingDist2.X + 1))
                {
                    // This mirrors the player rods. r3Bo.X − position > −limit + 1 means the
                    // offset is below limit − 1, so the men collide unless they sit within 1 unit
                    // of the positive limit, where the +20000 resting pull leaves them. Example:
                    // limit 30 and resting offset 29.9 give −29.9, which is not above −29, so
                    // collision is off.
                    r3AGeom.CollisionResponseEnabled = true;
                    r3BGeom.CollisionResponseEnabled = true;
                }
                else
                {
                    r3AGeom.CollisionResponseEnabled = false;
                    r3BGeom.CollisionResponseEnabled = false;
                }
                #endregion

                #region p4 swing limits and application
                //p4 rod swings left or right
                if (r4BBody.Position.X - r4Bo.X >= maxSwingDist1.X)
                {
                    // Rod 4 has three men and uses maxSwingDist1 like rod 1, so its limits match
                    // the player's rod 1.
                    r4ABody.Position = new Vector2(r4Ao.X + maxSwingDist1.X - 0.1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X + maxSwingDist1.X - 0.1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X + maxSwingDist1.X - 0.1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }
                if (r4BBody.Position.X - r4Bo.X <= -(maxSwingDist1.X))
                {
                    r4ABody.Position = new Vector2(r4Ao.X - maxSwingDist1.X + 0.1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X - maxSwingDist1.X + 0.1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X - maxSwingDist1.X + 0.1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }
                // Example: a pro kick at hard (80000 × 2.3 = 184000) reaches each man as -184000 +
                // 20000 = -164000.
                if (r4BBody.Position.X - r4Bo.X >= -(maxSwingDist1.X) && r4BBody.Position.X - r4Bo.X <= maxSwingDist1.X && r4Force.X != -20000)
                {
                    r4ABody.ApplyForce(new Vector2(-(r4Force.X) + 20000, 0));
                    r4BBody.ApplyForce(new Vector2(-(r4Force.X) + 20000, 0));
                    r4CBody.ApplyForce(new Vector2(-(r4Force.X) + 20000, 0));
                }

                //p4 rod swings up or down
                if (r4BBody.Position.Y - r4Bo.Y >= maxSwingDist1.Y)
                {
                    r4ABody.Position = new Vector2(r4ABody.Position.X, r4Ao.Y + maxSwingDist1.Y);
                    r4ABody.LinearVelocity.Y = 0;
                    r4BBody.Position = new Vector2(r4BBody.Position.X, r4Bo.Y + maxSwingDist1.Y);
                    r4BBody.LinearVelocity.Y = 0;
                    r4CBody.Position = new Vector2(r4CBody.Position.X, r4Co.Y + maxSwingDist1.Y);
                    r4CBody.LinearVelocity.Y = 0;
                }
                if (r4BBody.Position.Y - r4Bo.Y <= -maxSwingDist1.Y)
                {
                    r4ABody.Position = new Vector2(r4ABody.Position.X, r4Ao.Y - maxSwingDist1.Y);
                    r4ABody.LinearVelocity.Y = 0;
                    r4BBody.Position = new Vector2(r4BBody.Position.X, r4Bo.Y - maxSwingDist1.Y);
                    r4BBody.LinearVelocity.Y = 0;
                    r4CBody.Position = new Vector2(r4CBody.Position.X, r4Co.Y - maxSwingDist1.Y);
                    r4CBody.LinearVelocity.Y = 0;
                }
                // Same twice-inside-the-range application of r4Force.Y as on the other rods.
                if (r4BBody.Position.Y - r4Bo.Y > -maxSwingDist1.Y)
                {
                    r4ABody.ApplyForce(new Vector2(0, r4Force.Y));
                    r4BBody.ApplyForce(new Vector2(0, r4Force.Y));
                    r4CBody.ApplyForce(new Vector2(0, r4Force.Y));
                }
                if (r4BBody.Position.Y - r4Bo.Y < maxSwingDist1.Y)
                {
                    r4ABody.ApplyForce(new Vector2(0, r4Force.Y));
                    r4BBody.ApplyForce(new Vector2(0, r4Force.Y));
                    r4CBody.ApplyForce(new Vector2(0, r4Force.Y));
                }

                //Hit Box Enabling/Disabling
                if (r4Bo.X - r4BBody.Position.X > (-maxSwingDist1.X + 1))
                {
                    // Same rule as rod 3, over all three men: collision is off only within 1 unit
                    // of the positive X limit.
                    r4AGeom.CollisionResponseEnabled = true;
                    r4BGeom.CollisionResponseEnabled = true;
                    r4CGeom.CollisionResponseEnabled = true;
                }
                else
                {
                    r4AGeom.CollisionResponseEnabled = false;
                    r4BGeom.CollisionResponseEnabled = false;
                    r4CGeom.CollisionResponseEnabled = false;
                }
                #endregion
            }
        }

        /// <summary>
        /// Opens the in-game menu when Start is down. It reads the button's state rather than a
        /// fresh press, so it acts on each call while Start is held.
        /// </summary>
        private void HandleSingleplayerGamePadButtons()
        {
            if (player1s.Buttons.Start == ButtonState.Pressed)
            {
                if (ballRollSlow.IsPlaying)
                {
                    // The sound is paused only if it is playing. The serve code's Resume pairs
                    // with this.
                    ballRollSlow.Pause();
                }
                // lastGameMode keeps the mode to return to, which can be a serve or
                // "inSingleplayerGame".
                lastGameMode = gameMode;
                // Sets the volume to 0.75 for the menu, replacing any serve volume set earlier.
                sounds.SetVolume(0.75f);
                gameMode = "ingameSingleplayerMenu";
            }
        }
    }
}
