/*
 * Drives the computer-controlled rods each frame and handles the pause button in CPU games.
 * HandleCPURodMovements first turns the ball's position into a Y steering force and an X kick for
 * each of the four rod groups, with gains set by subGameMode. It then handles a pending serve,
 * clamps each group's figures to swing limits around their stored origins, and applies the forces.
 * The r1/r2 groups are skipped while gameMode is "p1CPUServing", and the r3/r4 groups while it is
 * "p2CPUServing". HandleCPUGamePadButtons switches to the in-game menu when Start is pressed and
 * keeps the previous mode in lastGameMode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace Foosball
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// A CPU AI controll function with two difficulty modes and two rods per side
        /// The gameMode variable is used to determine the current physics and collision phase
        /// </summary>
        /// <param name="gameTime"></param>
        private void HandleCPURodMovements(GameTime gameTime)
        {
            // Each vector is the force request for one rod group. Y steers the rod toward the ball
            // and X is the kick, which stays 0 unless the ball is in range.
            Vector2 r1Force = Vector2.Zero, r2Force = Vector2.Zero, r4Force = Vector2.Zero, r3Force = Vector2.Zero;
            // kickMultiplier scales kick strength and trackingMultiplier scales how hard the rods
            // chase the ball in Y. Any subGameMode other than the two below keeps both at 1.
            float kickMultiplier = 1.0f;
            float trackingMultiplier = 1.0f;
            // Normal mode keeps the base kick and triples the Y gain. For example, a ball 40 units
            // from the figure that steering is measured from gives 40 * 3 * 3 = 360 on the
            // two-figure rods and 40 * 10 * 3 = 1200 on the three-figure rods.
            if (subGameMode == "normalCPU") { kickMultiplier = 1.0f; trackingMultiplier = 3.0f; }
            // Pro mode quadruples the kick and uses a Y gain of 8, so the same 40-unit gap gives
            // 40 * 3 * 8 = 960 on two-figure rods and 40 * 10 * 8 = 3200 on three-figure rods.
            if (subGameMode == "proCPU") { kickMultiplier = 4.0f; trackingMultiplier = 8.0f; }

            // Define the CPU movements for attackers and blockers, scaled by the CPU difficulty modes
            // Rods 1's AI movements
            if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r2BBody.Position.Y)
                r2Force = new Vector2(0,
                    (ballBody.Position.Y - r2ABody.Position.Y) * 3.0f * trackingMultiplier);
            // When the ball's Y is at or past the table midline, steering is measured from r2A,
            // and its sign depends on which side of r2B the ball lies. If the ball's Y equals
            // r2B's exactly, neither branch matches and r2Force keeps a Y of 0.
            if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r2BBody.Position.Y)
                r2Force = new Vector2(0,
                    -(ballBody.Position.Y - r2ABody.Position.Y) * 3.0f * trackingMultiplier);
            // In the other half the roles swap: the branch is picked by comparing with r2A and the
            // distance is measured from r2B. The four conditions exclude one another, so at most
            // one of them assigns r2Force in a frame.
            if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r2ABody.Position.Y)
                r2Force = new Vector2(0,
                    (ballBody.Position.Y - r2BBody.Position.Y) * 3.0f * trackingMultiplier);
            if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r2ABody.Position.Y)
                r2Force = new Vector2(0,
                    -(ballBody.Position.Y - r2BBody.Position.Y) * 3.0f * trackingMultiplier);
            // Kick window: the ball must be 10 to 60 units in front of a figure in X and within 20
            // in Y. r2Force.X then becomes 40000 (normal) or 160000 (pro).
            if (ballBody.Position.X - r2ABody.Position.X < 60 && ballBody.Position.X - r2ABody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r2ABody.Position.Y) < 20)
                r2Force.X = 40000.0f * kickMultiplier;
            // Either figure can start the kick. Both branches write the same value rather than
            // adding, so two figures in range still give a single kick.
            if (ballBody.Position.X - r2BBody.Position.X < 60 && ballBody.Position.X - r2BBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r2BBody.Position.Y) < 20)
                r2Force.X = 40000.0f * kickMultiplier;

            // Ball in player 2's bottom half and past middle point of rod
            if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r1BBody.Position.Y)
                r1Force = new Vector2(0,
                    -(ballBody.Position.Y - r1ABody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball in player 2's bottom half and past middle point of rod
            if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r1BBody.Position.Y)
                r1Force = new Vector2(0,
                    (ballBody.Position.Y - r1ABody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball in player 2's middle section and past middle point of rod
            if (ballBody.Position.Y < tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 &&
                ballBody.Position.Y > r1CBody.Position.Y)
                r1Force = new Vector2(0,
                    -(ballBody.Position.Y - r1BBody.Position.Y) * 3.0f * trackingMultiplier);
            // Ball in player 2's middle section and not past middle point of rod
            if (ballBody.Position.Y < tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 &&
                ballBody.Position.Y < r1CBody.Position.Y)
                r1Force = new Vector2(0,
                    (ballBody.Position.Y - r1BBody.Position.Y) * 3.0f * trackingMultiplier);
            // Ball below player 1's middle focus
            if (ballBody.Position.Y >= tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y < r1BBody.Position.Y)
                r1Force = new Vector2(0,
                    -(ballBody.Position.Y - r1CBody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball above player 1's middle focus
            if (ballBody.Position.Y >= tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > r1BBody.Position.Y)
                r1Force = new Vector2(0,
                    (ballBody.Position.Y - r1CBody.Position.Y) * 10.0f * trackingMultiplier);

            // The Y branches above split the table into thirds. The outer thirds measure from r1A
            // or r1C with a gain of 10, and the middle third measures from r1B with a gain of 3. A
            // ball exactly on the Y of the figure it is compared with leaves the Y force at 0. The
            // kick then uses r2's window on each of the three figures.
            if (ballBody.Position.X - r1ABody.Position.X < 60 && ballBody.Position.X - r1ABody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r1ABody.Position.Y) < 20)
                r1Force.X = 40000.0f * kickMultiplier;
            // A ball exactly on Top + Height / 3 takes the top branch (<=), and one exactly on
            // Bottom - Height / 3 takes the bottom branch (>=). The middle-third tests are strict,
            // so neither boundary line reaches them.
            if (ballBody.Position.X - r1BBody.Position.X < 60 && ballBody.Position.X - r1BBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r1BBody.Position.Y) < 20)
                r1Force.X = 40000.0f * kickMultiplier;
            if (ballBody.Position.X - r1CBody.Position.X < 60 && ballBody.Position.X - r1CBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r1CBody.Position.Y) < 20)
                r1Force.X = 40000.0f * kickMultiplier;

            // Rods 2's AI movements
            if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3BBody.Position.Y)
                r3Force = new Vector2(0,
                    (ballBody.Position.Y - r3ABody.Position.Y) * 3.0f * trackingMultiplier);
            // r3's steering repeats r2's four cases with r3A and r3B. No tracking force depends on
            // the ball's X, so every rod group follows the ball in Y wherever the ball is along
            // the table.
            if (ballBody.Position.Y >= tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3BBody.Position.Y)
                r3Force = new Vector2(0,
                    -(ballBody.Position.Y - r3ABody.Position.Y) * 3.0f * trackingMultiplier);
            if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y < r3ABody.Position.Y)
                r3Force = new Vector2(0,
                    (ballBody.Position.Y - r3BBody.Position.Y) * 3.0f * trackingMultiplier);
            if (ballBody.Position.Y < tableRect.Top + tableRect.Height / 2 && ballBody.Position.Y > r3ABody.Position.Y)
                r3Force = new Vector2(0,
                    -(ballBody.Position.Y - r3BBody.Position.Y) * 3.0f * trackingMultiplier);
            // The kick window is mirrored for r3: rod X minus ball X must be between 10 and 60.
            // r3Force.X is still set positive here, and its sign is reversed where the force is
            // applied below.
            if (r3ABody.Position.X - ballBody.Position.X < 60 && r3ABody.Position.X - ballBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r3ABody.Position.Y) < 20)
                r3Force.X = 40000.0f * kickMultiplier;
            if (r3BBody.Position.X - ballBody.Position.X < 60 && r3BBody.Position.X - ballBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r3BBody.Position.Y) < 20)
                r3Force.X = 40000.0f * kickMultiplier;

            // Ball in player 1's bottom half and past middle point of rod
            if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y > r4BBody.Position.Y)
                r4Force = new Vector2(0,
                    -(ballBody.Position.Y - r4ABody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball in player 1's bottom half and past middle point of rod
            if (ballBody.Position.Y <= tableRect.Top + tableRect.Height / 3 && ballBody.Position.Y < r4BBody.Position.Y)
                r4Force = new Vector2(0,
                    (ballBody.Position.Y - r4ABody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball in player 2's middle section and past middle point of rod
            if (ballBody.Position.Y < tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 &&
                ballBody.Position.Y > r4CBody.Position.Y)
                r4Force = new Vector2(0,
                    -(ballBody.Position.Y - r4BBody.Position.Y) * 3.0f * trackingMultiplier);
            // Ball in player 2's middle section and not past middle point of rod
            if (ballBody.Position.Y < tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > tableRect.Top + tableRect.Height / 3 &&
                ballBody.Position.Y < r4CBody.Position.Y)
                r4Force = new Vector2(0,
                    (ballBody.Position.Y - r4BBody.Position.Y) * 3.0f * trackingMultiplier);
            // Ball below player 2's middle focus
            if (ballBody.Position.Y >= tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y < r4BBody.Position.Y)
                r4Force = new Vector2(0,
                    -(ballBody.Position.Y - r4CBody.Position.Y) * 10.0f * trackingMultiplier);
            // Ball above player 2's middle focus
            if (ballBody.Position.Y >= tableRect.Bottom - tableRect.Height / 3 && ballBody.Position.Y > r4BBody.Position.Y)
                r4Force = new Vector2(0,
                    (ballBody.Position.Y - r4CBody.Position.Y) * 10.0f * trackingMultiplier);

            // r4 uses r3's mirrored kick window on all three of its figures. Its Y branches above
            // follow r1's thirds, using r4A, r4B and r4C in place of r1's figures.
            if (r4ABody.Position.X - ballBody.Position.X < 60 && r4ABody.Position.X - ballBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r4ABody.Position.Y) < 20)
                r4Force.X = 40000.0f * kickMultiplier;
            if (r4BBody.Position.X - ballBody.Position.X < 60 && r4BBody.Position.X - ballBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r4BBody.Position.Y) < 20)
                r4Force.X = 40000.0f * kickMultiplier;
            if (r4CBody.Position.X - ballBody.Position.X < 60 && r4CBody.Position.X - ballBody.Position.X > 10 && System.Math.Abs(ballBody.Position.Y - r4CBody.Position.Y) < 20)
                r4Force.X = 40000.0f * kickMultiplier;

            // The first Serve mode for the CPU, starts with a random X and Y force and a fixed torque
            if (gameMode == "p1CPUServing")
            {
                // A new generator is created on each call. While the serve waits, every frame
                // draws a fresh serve force, and only the one drawn on the frame the timer passes
                // is applied.
                Random random = new Random();
                // NextDouble lies in [0, 1), so X = 200000 * NextDouble lies in [0, 200000) and Y
                // = -200000 * NextDouble lies in (-200000, 0]. This serve pushes toward larger X
                // and smaller Y; for example, draws of 0.5 and 0.3 give (100000, -60000).
                Vector2 serveForce = new Vector2(-200000.0f * (float)(random.NextDouble() * -1), -200000.0f * (float)Math.Abs((random.NextDouble() * 1)));
                // Until the serve fires, the ball is stopped and put back on the serve spot every
                // frame. That spot is the table's horizontal centre, half a ball texture height
                // inside the bottom edge. Torque of 3000 is applied on each of these waiting
                // frames.
                ballBody.LinearVelocity = Vector2.Zero;

                // Set serve position and play a sound
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom - ballTexture.Height / 2);
                ballBody.ApplyTorque(3000);
                // nextServeTime is compared with TotalRealTime, so the wait is measured in real
                // elapsed time rather than game time.
                if (gameTime.TotalRealTime > nextServeTime)
                {
                    ballBody.ApplyForce(serveForce);
                    // The mode changes before the check below, so r1/r2 physics already runs on
                    // the frame the serve fires.
                    gameMode = "inCPUGame";
                    // Volume follows serve strength. A force of (100000, -60000) has length about
                    // 116619 and gives a volume of about 0.97; any force of length 120000 or more
                    // is clamped to 1.
                    sounds.SetVolume(MathHelper.Clamp((serveForce.Length() / 120000), 0, 1));
                    audioEngine.Update();
                    soundBank.PlayCue("serve1");

                    // Update sounds and play sounds in loop
                    if (ballRollSlow.IsPlaying == false) { ballRollSlow.Play(); }
                    else { ballRollSlow.Resume(); }
                }
            }
            // While the first serve is still waiting, r1 and r2 get neither clamping nor forces,
            // so they stay where the last frame left them.
            if (gameMode != "p1CPUServing")
            {
                // Rod 1 physics
                if (r1BBody.Position.X - r1Bo.X >= maxSwingDist1.X)
                {
                    // Past the forward X limit, each of the three figures is placed just inside
                    // the limit, measured from its own origin, and stopped in X. The 0.1 margin
                    // keeps r1B's offset inside the range the force block below tests, so the rod
                    // can still be driven on the same frame.
                    r1ABody.Position = new Vector2(r1Ao.X + maxSwingDist1.X - 0.1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X + maxSwingDist1.X - 0.1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X + maxSwingDist1.X - 0.1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }

                // The rear limit is handled the same way: the offset becomes -maxSwingDist1.X +
                // 0.1, which is still inside the tested range.
                if (r1BBody.Position.X - r1Bo.X <= -maxSwingDist1.X)
                {
                    r1ABody.Position = new Vector2(r1Ao.X - maxSwingDist1.X + 0.1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X - maxSwingDist1.X + 0.1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X - maxSwingDist1.X + 0.1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }

                // r1B's offset from r1Bo stands for the whole rod. That one value decides
                // clamping, force and collision for all three figures.
                if (r1BBody.Position.X - r1Bo.X >= -maxSwingDist1.X && r1BBody.Position.X - r1Bo.X <= maxSwingDist1.X && r1Force.X != -20000)
                {
                    // With no kick, r1Force.X is 0, so the rod gets -20000 and is drawn back. A kick
                    // gives +20000 in normal mode and +140000 in pro.
                    r1ABody.ApplyForce(new Vector2(r1Force.X - 20000.0f, 0));
                    r1BBody.ApplyForce(new Vector2(r1Force.X - 20000.0f, 0));
                    r1CBody.ApplyForce(new Vector2(r1Force.X - 20000.0f, 0));
                }

                // Y limits are clamped exactly at plus or minus maxSwingDist1.Y, with no 0.1
                // margin. Each figure is measured from its own origin.
                if (r1BBody.Position.Y - r1Bo.Y >= maxSwingDist1.Y)
                {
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

                // Both Y blocks run while the rod is strictly between its Y limits, so r1Force.Y
                // is applied twice in that case. At the lower limit only this block runs, and at
                // the upper limit only the next one runs.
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

                // Collision response is off while the rod is within 1 unit of its rear X limit,
                // where the constant -20000 pull takes it between kicks. A rod clamped at offset
                // -maxSwingDist1.X + 0.1 falls in this band. The ball therefore passes through a
                // resting rod, and only a rod swung forward can hit it.
                if (r1BBody.Position.X - r1Bo.X < ((-maxSwingDist1.X + 1)))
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

                // Rod 2 physics
                if (r2BBody.Position.X - r2Bo.X >= maxSwingDist2.X)
                {
                    // r2 repeats r1's X clamping for its two figures, using maxSwingDist2 and the
                    // same 0.1 margin.
                    r2ABody.Position = new Vector2(r2Ao.X + maxSwingDist2.X - 0.1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X + maxSwingDist2.X - 0.1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }

                if (r2BBody.Position.X - r2Bo.X <= -maxSwingDist2.X)
                {
                    r2ABody.Position = new Vector2(r2Ao.X - maxSwingDist2.X + 0.1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X - maxSwingDist2.X + 0.1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }

                if (r2BBody.Position.X - r2Bo.X >= -maxSwingDist2.X && r2BBody.Position.X - r2Bo.X <= maxSwingDist2.X + 1 && r2Force.X != -20000)
                {
                    r2ABody.ApplyForce(new Vector2(r2Force.X - 20000.0f, 0));
                    r2BBody.ApplyForce(new Vector2(r2Force.X - 20000.0f, 0));
                }

                // Y clamping for r2 also sits exactly on the limits, with no margin.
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

                // As with r1, both Y blocks run when the rod is strictly inside its limits, so
                // r2Force.Y is applied twice there.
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

                // r2 uses r1's rear-limit band: within 1 unit of -maxSwingDist2.X, its figures
                // stop responding to collisions.
                if (r2BBody.Position.X - r2Bo.X < ((-maxSwingDist2.X + 1)))
                {
                    r2AGeom.CollisionResponseEnabled = false;
                    r2BGeom.CollisionResponseEnabled = false;

                }
                else
                {
                    r2AGeom.CollisionResponseEnabled = true;
                    r2BGeom.CollisionResponseEnabled = true;
                }
            }

            // This check comes after r1/r2 physics. On the frame this serve fires, the mode
            // becomes "inCPUGame" before the r3/r4 check below, so those rods run on that frame
            // too.
            if (gameMode == "p2CPUServing")
            {
                Random random = new Random();
                // This mirrors the first serve: X = -200000 * NextDouble lies in (-200000, 0] and
                // Y lies in [0, 200000), so the ball is pushed toward smaller X and larger Y.
                Vector2 serveForce = new Vector2(200000.0f * (float)(random.NextDouble() * -1), 200000.0f * (float)Math.Abs((random.NextDouble() * 1)));
                ballBody.LinearVelocity = Vector2.Zero;

                // Set serve position and play a sound
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Top + ballTexture.Height / 2);
                // The ball waits half a ball texture height inside the top edge, and is reset and
                // spun every frame until nextServeTime passes.
                ballBody.ApplyTorque(3000);
                if (gameTime.TotalRealTime > nextServeTime)
                {
                    ballBody.ApplyForce(serveForce);
                    gameMode = "inCPUGame";
                    sounds.SetVolume(MathHelper.Clamp((serveForce.Length() / 120000), 0, 1));
                    audioEngine.Update();
                    soundBank.PlayCue("serve1");

                    // Update sounds and play sounds in loop
                    if (ballRollSlow.IsPlaying == false) { ballRollSlow.Play(); }
                    else { ballRollSlow.Resume(); }
                }
            }

            // Rod 2 physics
            if (gameMode != "p2CPUServing")
            {
                // r3 uses r2's swing limits, maxSwingDist2, with the same 0.1 margin on the X
                // clamps.
                if (r3BBody.Position.X - r3Bo.X >= maxSwingDist2.X)
                {
                    r3ABody.Position = new Vector2(r3Ao.X + maxSwingDist2.X - 0.1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X + maxSwingDist2.X - 0.1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }

                if (r3BBody.Position.X - r3Bo.X <= -maxSwingDist2.X)
                {
                    r3ABody.Position = new Vector2(r3Ao.X - maxSwingDist2.X + 0.1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X - maxSwingDist2.X + 0.1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }

                if (r3BBody.Position.X - r3Bo.X >= -maxSwingDist2.X && r3BBody.Position.X - r3Bo.X <= maxSwingDist2.X && r3Force.X != -20000)
                {
                    // Signs are reversed for this side. With no kick, r3 gets +20000 and drifts
                    // toward its +X limit. A kick gives 20000 - 40000 = -20000 in normal mode and
                    // 20000 - 160000 = -140000 in pro, swinging the rod toward smaller X.
                    r3ABody.ApplyForce(new Vector2(-r3Force.X + 20000.0f, 0));
                    r3BBody.ApplyForce(new Vector2(-r3Force.X + 20000.0f, 0));
                }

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

                // Both Y blocks again run when the rod is strictly inside its limits, so r3Force.Y
                // is applied twice there.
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

                // Rearranged, this tests whether r3B's offset from r3Bo is below maxSwingDist2.X -
                // 1. Collisions stay on unless the rod is within 1 unit of its +X limit, where the
                // +20000 rest force holds it. A rod clamped at maxSwingDist2.X - 0.1 is in that
                // band, so it passes through the ball until it is kicked.
                if (r3Bo.X - r3BBody.Position.X > ((-maxSwingDist2.X + 1)))
                {
                    r3AGeom.CollisionResponseEnabled = true;
                    r3BGeom.CollisionResponseEnabled = true;
                }
                else
                {
                    r3AGeom.CollisionResponseEnabled = false;
                    r3BGeom.CollisionResponseEnabled = false;
                }

                // Rod 3 physics
                if (r4BBody.Position.X - r4Bo.X >= maxSwingDist1.X)
                {
                    // r4 mirrors r1's three-figure clamping with maxSwingDist1: it places each
                    // figure from its own origin and leaves a 0.1 margin inside the X limits.
                    r4ABody.Position = new Vector2(r4Ao.X + maxSwingDist1.X - 0.1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X + maxSwingDist1.X - 0.1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X + maxSwingDist1.X - 0.1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }

                if (r4BBody.Position.X - r4Bo.X <= -maxSwingDist1.X)
                {
                    r4ABody.Position = new Vector2(r4Ao.X - maxSwingDist1.X + 0.1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X - maxSwingDist1.X + 0.1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X - maxSwingDist1.X + 0.1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }

                if (r4BBody.Position.X - r4Bo.X >= -maxSwingDist1.X && r4BBody.Position.X - r4Bo.X <= maxSwingDist1.X && r4Force.X != -20000)
                {
                    // r4 uses r3's mirrored X forces: +20000 at rest, and -20000 or -140000 when
                    // kicking in normal or pro mode.
                    r4ABody.ApplyForce(new Vector2(-r4Force.X + 20000.0f, 0));
                    r4BBody.ApplyForce(new Vector2(-r4Force.X + 20000.0f, 0));
                    r4CBody.ApplyForce(new Vector2(-r4Force.X + 20000.0f, 0));
                }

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

                // Inside the Y limits both blocks apply r4Force.Y; at either limit only one does.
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

                // This is r3's test with maxSwingDist1. For example, at a clamped offset of
                // maxSwingDist1.X - 0.1 the figures are inside the band and ignore collisions.
                if (r4Bo.X - r4BBody.Position.X > ((-maxSwingDist1.X + 1)))
                {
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
            }
        }

        /// <summary>
        /// Handler for the pausing functionality in manual and CPU games - also the Back button is used for pausing
        /// </summary>
        private void HandleCPUGamePadButtons()
        {
            // The test is made on every call while Start is held, because nothing here waits for
            // the button to be released.
            if (player1s.Buttons.Start == ButtonState.Pressed)
            {
                // The roll sound is paused rather than stopped. The serve code above calls Resume
                // on it when IsPlaying is true.
                if (ballRollSlow.IsPlaying) { ballRollSlow.Pause(); }
                // lastGameMode keeps the mode that was active, such as "inCPUGame" or a serve
                // still waiting, before it is replaced by the menu mode.
                lastGameMode = gameMode;
                // A fixed 0.75 replaces whatever volume the last serve set from its force.
                sounds.SetVolume(0.75f);
                gameMode = "ingameCPUMenu";
            }
        }
    }
}
