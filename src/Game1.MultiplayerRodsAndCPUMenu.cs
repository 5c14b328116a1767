/*
 * Turns two gamepads into rod forces for multiplayer play, handles serves, pauses into the in-game
 * multiplayer menu, and runs the CPU battle menu. HandleMultiplayerRodMovements reads player1s and
 * player2s each frame and pushes the rod bodies, keeping each rod group inside its swing limits.
 * The gameMode and subGameMode strings pick which branches run, and serving or menu picks change
 * them. The CPU menu splits its work between two methods: HandleCPUMenu moves the float
 * fMenuSelection, and DrawCPUMenu truncates it into menuSelection. HandleCPUMenu acts on that
 * menuSelection, so a pick only counts after a draw has run.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Foosball
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Builds one force vector per rod group from the triggers and thumbsticks. It handles a
        /// pending serve, then clamps and pushes each group against its resting origin. The r1 and
        /// r2 groups follow player1s and the r3 and r4 groups follow player2s.
        /// </summary>
        void HandleMultiplayerRodMovements()
        {
            // These stay zero unless subGameMode matches one of the two modes below. Even then the
            // X step still applies its constant 20000 bias, so the rods drift to their resting
            // limit.
            Vector2 r1Movement = Vector2.Zero;
            Vector2 r2Movement = Vector2.Zero;
            Vector2 r4Movement = Vector2.Zero;
            Vector2 r3Movement = Vector2.Zero;
            
            // Triggers run from 0 to 1, so a full left trigger gives X = 30000*2*1 = 60000. Stick
            // Y is negated, so pushing the stick up gives a force toward smaller screen Y.
            if (subGameMode == "normalMultiplayer")
            {
                r1Movement = new Vector2(
              30000 * 2 * (player1s.Triggers.Left - 0f),
              -4500f * (player1s.ThumbSticks.Left.Y)
            );
                r2Movement = new Vector2(
                40000f * 1.5f * (player1s.Triggers.Right - 0f),
                -7500f * (player1s.ThumbSticks.Right.Y));

                r3Movement = new Vector2(
              30000 * 2 * (player2s.Triggers.Left - 0f),
              -4500f * (player2s.ThumbSticks.Left.Y)
            );
                r4Movement = new Vector2(
                40000f * 1.5f * (player2s.Triggers.Right - 0f),
                -7500f * (player2s.ThumbSticks.Right.Y));
            }
            // Pro mode scales every input harder. A full trigger gives 120000 on both trigger
            // axes, and the stick Y factors rise to 7000 and 9500.
            if (subGameMode == "proMultiplayer")
            {
                r1Movement = new Vector2(
                    30000 * 4 * (player1s.Triggers.Left - 0f),
                    -7000f * (player1s.ThumbSticks.Left.Y)
                    );
                r2Movement = new Vector2(
                    30000f * 4 * (player1s.Triggers.Right - 0f),
                    -9500f * (player1s.ThumbSticks.Right.Y));

                r3Movement = new Vector2(
                    30000 * 4 * (player2s.Triggers.Left - 0f),
                    -7000f * (player2s.ThumbSticks.Left.Y)
                    );
                r4Movement = new Vector2(
                    30000f * 4 * (player2s.Triggers.Right - 0f),
                    -9500f * (player2s.ThumbSticks.Right.Y));
            }

            
            // While player one serves, the ball is held at the bottom centre every frame until the
            // right shoulder launches it.
            if (gameMode == "p1MultiplayerServing")
            {
                
                Vector2 serveForce = Vector2.Zero;
                if (subGameMode == "proMultiplayer")
                {
                    // Math.Abs forces the Y part negative whichever way the stick is tilted, so
                    // the serve always heads up the table. Stick X steers it sideways.
                    serveForce = new Vector2(200000f * player1s.ThumbSticks.Left.X, -200000f * Math.Abs(player1s.ThumbSticks.Left.Y));
                }
                if (subGameMode == "normalMultiplayer")
                {
                    serveForce = new Vector2(100000f * player1s.ThumbSticks.Left.X, -100000f * Math.Abs(player1s.ThumbSticks.Left.Y));
                }
                // Zeroing velocity and resetting position each frame keeps the ball pinned until
                // launch, but torque applied below can still spin it.
                ballBody.LinearVelocity = Vector2.Zero;
                // One unit left of the centre line, raised half the ball texture's height above
                // the table's bottom edge.
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left - 1, tableRect.Bottom - ballTexture.Height / 2);
                if (player1s.ThumbSticks.Right.X != 0)
                {
                    if (subGameMode == "proMultiplayer")
                    {
                        ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 12000f);
                    }
                    else
                    {
                        ballBody.ApplyTorque(-player1s.ThumbSticks.Right.X * 6000f);
                    }
                }
                // The force is applied only on the frame the shoulder is seen down, and the mode
                // change stops any further serve frames. Applying the force once is enough to
                // launch the ball.
                if (player1s.IsButtonDown(Buttons.RightShoulder))
                {
                    ballBody.ApplyForce(serveForce);
                    gameMode = "inMultiplayerGame";
                    // Volume scales with serve strength. A full normal serve has length 100000,
                    // which gives 100000/120000 ≈ 0.83. A full pro serve of 200000 clamps to 1.
                    sounds.SetVolume(MathHelper.Clamp((serveForce.Length() / 120000f), 0, 1));
                    audioEngine.Update();
                    soundBank.PlayCue("serve1");
                    // The roll sound is started if idle, otherwise resumed, so it also covers a
                    // sound left paused by the Start menu.
                    if (!ballRollSlow.IsPlaying) ballRollSlow.Play();
                    else ballRollSlow.Resume();
                }
            }
            // Player one's rods get no forces or clamps while player one is serving. During player
            // two's serve they still move.
            if (gameMode != "p1MultiplayerServing")
            {
               
                // Rod B is the reference for the whole group. When its X offset reaches
                // +maxSwingDist1.X, each body snaps to its own origin plus the limit minus 0.1,
                // which keeps their spacing. The 0.1 inset puts B back inside the range so the
                // force step below runs again.
                if ((r1BBody.Position.X - r1Bo.X) >= maxSwingDist1.X)
                {
                    r1ABody.Position = new Vector2(r1Ao.X + maxSwingDist1.X - .1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X + maxSwingDist1.X - .1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X + maxSwingDist1.X - .1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }
                if ((r1BBody.Position.X - r1Bo.X) <= -maxSwingDist1.X)
                {
                    r1ABody.Position = new Vector2(r1Ao.X - maxSwingDist1.X + .1f, r1ABody.Position.Y);
                    r1ABody.LinearVelocity.X = 0;
                    r1BBody.Position = new Vector2(r1Bo.X - maxSwingDist1.X + .1f, r1BBody.Position.Y);
                    r1BBody.LinearVelocity.X = 0;
                    r1CBody.Position = new Vector2(r1Co.X - maxSwingDist1.X + .1f, r1CBody.Position.Y);
                    r1CBody.LinearVelocity.X = 0;
                }
                // X force is applied only inside the range. The -20000 bias means an idle trigger
                // pushes toward the negative limit. For example, a half trigger in normal mode
                // gives 30000 - 20000 = 10000 forward.
                if (((r1BBody.Position.X - r1Bo.X) >= -maxSwingDist1.X && (r1BBody.Position.X - r1Bo.X) <= maxSwingDist1.X) && r1Movement.X != -20000)
                {
                    r1ABody.ApplyForce(new Vector2(r1Movement.X - 20000, 0));
                    r1BBody.ApplyForce(new Vector2(r1Movement.X - 20000, 0));
                    r1CBody.ApplyForce(new Vector2(r1Movement.X - 20000, 0));
                }
                // The Y clamps snap exactly onto the limit, with no 0.1 inset, and stop Y motion.
                if ((r1BBody.Position.Y - r1Bo.Y) >= maxSwingDist1.Y)
                {
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y + maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;
                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y + maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;
                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y + maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }
                if ((r1BBody.Position.Y - r1Bo.Y) <= -maxSwingDist1.Y)
                {
                    r1ABody.Position = new Vector2(r1ABody.Position.X, r1Ao.Y - maxSwingDist1.Y);
                    r1ABody.LinearVelocity.Y = 0;
                    r1BBody.Position = new Vector2(r1BBody.Position.X, r1Bo.Y - maxSwingDist1.Y);
                    r1BBody.LinearVelocity.Y = 0;
                    r1CBody.Position = new Vector2(r1CBody.Position.X, r1Co.Y - maxSwingDist1.Y);
                    r1CBody.LinearVelocity.Y = 0;
                }
                // Inside the Y range both this test and the next one pass, so the stick force is
                // applied twice per frame. At a limit only one of them passes.
                if ((r1BBody.Position.Y - r1Bo.Y) > -maxSwingDist1.Y)
                {
                    r1ABody.ApplyForce(new Vector2(0, r1Movement.Y));
                    r1BBody.ApplyForce(new Vector2(0, r1Movement.Y));
                    r1CBody.ApplyForce(new Vector2(0, r1Movement.Y));
                }
                if ((r1BBody.Position.Y - r1Bo.Y) < maxSwingDist1.Y)
                {
                    r1ABody.ApplyForce(new Vector2(0, r1Movement.Y));
                    r1BBody.ApplyForce(new Vector2(0, r1Movement.Y));
                    r1CBody.ApplyForce(new Vector2(0, r1Movement.Y));
                }
                // Within one unit of the negative X limit, which is where the idle bias leaves the
                // rods, the rod geoms stop responding to collisions. Pulling the trigger moves
                // them out and turns response back on.
                if ((r1BBody.Position.X - r1Bo.X) < (-maxSwingDist1.X + 1))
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
               
                // The r2 group has two bodies and uses maxSwingDist2 for its limits. Otherwise it
                // follows the same clamp, push and collision pattern as r1.
                if ((r2BBody.Position.X - r2Bo.X) >= maxSwingDist2.X)
                {
                    r2ABody.Position = new Vector2(r2Ao.X + maxSwingDist2.X - .1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X + maxSwingDist2.X - .1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }
                if ((r2BBody.Position.X - r2Bo.X) <= -maxSwingDist2.X)
                {
                    r2ABody.Position = new Vector2(r2Ao.X - maxSwingDist2.X + .1f, r2ABody.Position.Y);
                    r2ABody.LinearVelocity.X = 0;
                    r2BBody.Position = new Vector2(r2Bo.X - maxSwingDist2.X + .1f, r2BBody.Position.Y);
                    r2BBody.LinearVelocity.X = 0;
                }
                // Here the upper range bound is maxSwingDist2.X + 1, one unit past the snap limit
                // used just above.
                if ((r2BBody.Position.X - r2Bo.X) >= -maxSwingDist2.X && (r2BBody.Position.X - r2Bo.X) <= maxSwingDist2.X + 1 && r2Movement.X != -20000)
                {
                    r2ABody.ApplyForce(new Vector2(r2Movement.X - 20000, 0));
                    r2BBody.ApplyForce(new Vector2(r2Movement.X - 20000, 0));
                }
                if ((r2BBody.Position.Y - r2Bo.Y) >= maxSwingDist2.Y)
                {
                    r2ABody.Position = new Vector2(r2ABody.Position.X, r2Ao.Y + maxSwingDist2.Y);
                    r2ABody.LinearVelocity.Y = 0;
                    r2BBody.Position = new Vector2(r2BBody.Position.X, r2Bo.Y + maxSwingDist2.Y);
                    r2BBody.LinearVelocity.Y = 0;
                }
                if ((r2BBody.Position.Y - r2Bo.Y) <= -maxSwingDist2.Y)
                {
                    r2ABody.Position = new Vector2(r2ABody.Position.X, r2Ao.Y - maxSwingDist2.Y);
                    r2ABody.LinearVelocity.Y = 0;
                    r2BBody.Position = new Vector2(r2BBody.Position.X, r2Bo.Y - maxSwingDist2.Y);
                    r2BBody.LinearVelocity.Y = 0;
                }
                if ((r2BBody.Position.Y - r2Bo.Y) > -maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, r2Movement.Y));
                    r2BBody.ApplyForce(new Vector2(0, r2Movement.Y));
                }
                if ((r2BBody.Position.Y - r2Bo.Y) < maxSwingDist2.Y)
                {
                    r2ABody.ApplyForce(new Vector2(0, r2Movement.Y));
                    r2BBody.ApplyForce(new Vector2(0, r2Movement.Y));
                }
                if ((r2BBody.Position.X - r2Bo.X) < (-maxSwingDist2.X + 1))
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
            // Player two serves from the top centre, one unit right of the middle, and the
            // positive Y force sends the ball down the table. The force strength of 200000 and the
            // torque of 6000 are the same in both sub-modes.
            if (gameMode == "p2MultiplayerServing")
            {
                Vector2 serveForce = new Vector2(200000f * player2s.ThumbSticks.Left.X, 200000f * Math.Abs(player2s.ThumbSticks.Left.Y));
                ballBody.LinearVelocity = Vector2.Zero;
                ballBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left + 1, tableRect.Top + ballTexture.Height / 2);
                if (player2s.ThumbSticks.Right.X != 0)
                {
                    ballBody.ApplyTorque(player2s.ThumbSticks.Right.X * 6000f);
                }
                if (player2s.IsButtonDown(Buttons.RightShoulder))
                {
                    ballBody.ApplyForce(serveForce);
                    gameMode = "inMultiplayerGame";
                    // A full-stick serve of 200000 gives 200000/120000, which clamps to volume 1.
                    sounds.SetVolume(MathHelper.Clamp((serveForce.Length() / 120000f), 0, 1));
                    audioEngine.Update();
                    soundBank.PlayCue("serve1");
                    if (!ballRollSlow.IsPlaying) ballRollSlow.Play();
                    else ballRollSlow.Resume();
                }
            }
            // Player two's rods are mirrored. Forces use -Movement.X + 20000, so the idle push is
            // toward +X and the trigger pulls toward -X. For example, a full normal trigger gives
            // -60000 + 20000 = -40000.
            if (gameMode != "p2MultiplayerServing")
            {
                // r3 shares maxSwingDist2 with r2, and r4 shares maxSwingDist1 with r1, with the
                // same snapping rules.
                if ((r3BBody.Position.X - r3Bo.X) >= maxSwingDist2.X)
                {
                    r3ABody.Position = new Vector2(r3Ao.X + maxSwingDist2.X - .1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X + maxSwingDist2.X - .1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }
                if ((r3BBody.Position.X - r3Bo.X) <= -maxSwingDist2.X)
                {
                    r3ABody.Position = new Vector2(r3Ao.X - maxSwingDist2.X + .1f, r3ABody.Position.Y);
                    r3ABody.LinearVelocity.X = 0;
                    r3BBody.Position = new Vector2(r3Bo.X - maxSwingDist2.X + .1f, r3BBody.Position.Y);
                    r3BBody.LinearVelocity.X = 0;
                }
                if (((r3BBody.Position.X - r3Bo.X) >= -maxSwingDist2.X && (r3BBody.Position.X - r3Bo.X) <= maxSwingDist2.X) && r3Movement.X != -20000)
                {
                    r3ABody.ApplyForce(new Vector2(-r3Movement.X + 20000, 0));
                    r3BBody.ApplyForce(new Vector2(-r3Movement.X + 20000, 0));
                }
                if ((r3BBody.Position.Y - r3Bo.Y) >= maxSwingDist2.Y)
                {
                    r3ABody.Position = new Vector2(r3ABody.Position.X, r3Ao.Y + maxSwingDist2.Y);
                    r3ABody.LinearVelocity.Y = 0;
                    r3BBody.Position = new Vector2(r3BBody.Position.X, r3Bo.Y + maxSwingDist2.Y);
                    r3BBody.LinearVelocity.Y = 0;
                }
                if ((r3BBody.Position.Y - r3Bo.Y) <= -maxSwingDist2.Y)
                {
                    r3ABody.Position = new Vector2(r3ABody.Position.X, r3Ao.Y - maxSwingDist2.Y);
                    r3ABody.LinearVelocity.Y = 0;
                    r3BBody.Position = new Vector2(r3BBody.Position.X, r3Bo.Y - maxSwingDist2.Y);
                    r3BBody.LinearVelocity.Y = 0;
                }
                if ((r3BBody.Position.Y - r3Bo.Y) > -maxSwingDist2.Y)
                {
                    r3ABody.ApplyForce(new Vector2(0, r3Movement.Y));
                    r3BBody.ApplyForce(new Vector2(0, r3Movement.Y));
                }
                if ((r3BBody.Position.Y - r3Bo.Y) < maxSwingDist2.Y)
                {
                    r3ABody.ApplyForce(new Vector2(0, r3Movement.Y));
                    r3BBody.ApplyForce(new Vector2(0, r3Movement.Y));
                }
               
                // Rewritten, this test is (position - origin) < maxSwingDist2.X - 1. So collisions
                // go off within one unit of the positive limit, which is this side's resting end.
                if ((r3Bo.X - r3BBody.Position.X) > (-maxSwingDist2.X + 1))
                {
                    r3AGeom.CollisionResponseEnabled = true;
                    r3BGeom.CollisionResponseEnabled = true;
                }
                else
                {
                    r3AGeom.CollisionResponseEnabled = false;
                    r3BGeom.CollisionResponseEnabled = false;
                }
                // Three-body group like r1, clamped against maxSwingDist1, with the mirrored X
                // force.
                if ((r4BBody.Position.X - r4Bo.X) >= maxSwingDist1.X)
                {
                    r4ABody.Position = new Vector2(r4Ao.X + maxSwingDist1.X - .1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X + maxSwingDist1.X - .1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X + maxSwingDist1.X - .1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }
                if ((r4BBody.Position.X - r4Bo.X) <= -maxSwingDist1.X)
                {
                    r4ABody.Position = new Vector2(r4Ao.X - maxSwingDist1.X + .1f, r4ABody.Position.Y);
                    r4ABody.LinearVelocity.X = 0;
                    r4BBody.Position = new Vector2(r4Bo.X - maxSwingDist1.X + .1f, r4BBody.Position.Y);
                    r4BBody.LinearVelocity.X = 0;
                    r4CBody.Position = new Vector2(r4Co.X - maxSwingDist1.X + .1f, r4CBody.Position.Y);
                    r4CBody.LinearVelocity.X = 0;
                }
                if (((r4BBody.Position.X - r4Bo.X) >= -maxSwingDist1.X && (r4BBody.Position.X - r4Bo.X) <= maxSwingDist1.X) && r4Movement.X != -20000)
                {
                    r4ABody.ApplyForce(new Vector2(-r4Movement.X + 20000, 0));
                    r4BBody.ApplyForce(new Vector2(-r4Movement.X + 20000, 0));
                    r4CBody.ApplyForce(new Vector2(-r4Movement.X + 20000, 0));
                }
                if ((r4BBody.Position.Y - r4Bo.Y) >= maxSwingDist1.Y)
                {
                    r4ABody.Position = new Vector2(r4ABody.Position.X, r4Ao.Y + maxSwingDist1.Y);
                    r4ABody.LinearVelocity.Y = 0;
                    r4BBody.Position = new Vector2(r4BBody.Position.X, r4Bo.Y + maxSwingDist1.Y);
                    r4BBody.LinearVelocity.Y = 0;
                    r4CBody.Position = new Vector2(r4CBody.Position.X, r4Co.Y + maxSwingDist1.Y);
                    r4CBody.LinearVelocity.Y = 0;
                }
                if ((r4BBody.Position.Y - r4Bo.Y) <= -maxSwingDist1.Y)
                {
                    r4ABody.Position = new Vector2(r4ABody.Position.X, r4Ao.Y - maxSwingDist1.Y);
                    r4ABody.LinearVelocity.Y = 0;
                    r4BBody.Position = new Vector2(r4BBody.Position.X, r4Bo.Y - maxSwingDist1.Y);
                    r4BBody.LinearVelocity.Y = 0;
                    r4CBody.Position = new Vector2(r4CBody.Position.X, r4Co.Y - maxSwingDist1.Y);
                    r4CBody.LinearVelocity.Y = 0;
                }
                if ((r4BBody.Position.Y - r4Bo.Y) > -maxSwingDist1.Y)
                {
                    r4ABody.ApplyForce(new Vector2(0, r4Movement.Y));
                    r4BBody.ApplyForce(new Vector2(0, r4Movement.Y));
                    r4CBody.ApplyForce(new Vector2(0, r4Movement.Y));
                }
                if ((r4BBody.Position.Y - r4Bo.Y) < maxSwingDist1.Y)
                {
                    r4ABody.ApplyForce(new Vector2(0, r4Movement.Y));
                    r4BBody.ApplyForce(new Vector2(0, r4Movement.Y));
                    r4CBody.ApplyForce(new Vector2(0, r4Movement.Y));
                }
                
                // Same mirrored collision test as r3: response is off once B's offset reaches
                // maxSwingDist1.X - 1.
                if ((r4Bo.X - r4BBody.Position.X) > (-maxSwingDist1.X + 1))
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
        /// Start reads the raw button state with no edge test. It saves the current mode in
        /// lastGameMode and lowers the volume to 0.75 before switching to the in-game menu.
        /// </summary>
        void HandleMultiplayerGamePadButtons()
        {
            if (player1s.Buttons.Start == ButtonState.Pressed)
            {
                if (ballRollSlow.IsPlaying)
                {
                    ballRollSlow.Pause();
                }
                lastGameMode = gameMode;
                sounds.SetVolume(0.75f);
                gameMode = "ingameMultiplayerMenu";
            }
        }
        /// <summary>
        /// Moves the menu cursor and starts a CPU match. A and B act only on the frame the button
        /// goes down, compared against lastPlayer1s. Cursor moves are rate-limited by real time
        /// instead.
        /// </summary>
        void HandleCPUMenu(GameTime gameTime)
        {
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");
                // menuSelection is the truncated value set by DrawCPUMenu. Option 1 starts the
                // normal CPU game to 10 points, and option 2 starts the pro one to 21. Both reset
                // scores, centre the players, enable the r3 and r4 bodies, and put the cursor back
                // at 1.90.
                if (menuSelection == 1)
                {
                    lastGameMode = "p1CPUServing";
                    gameMode = "p1CPUServing";
                    subGameMode = "normalCPU";
                    // Copying the current state means a later edge test against lastPlayer1s sees
                    // A as already held, so this press is not taken as a new one.
                    lastPlayer1s = player1s;
                    maxPoints = 10;
                    menuSelection = 1;
                    // 1.90 truncates to option 1 and sits near the top of its band, so one step
                    // down lands at 2.90, which is option 2.
                    fMenuSelection = 1.90f;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                    menuSelection = 1;
                    fMenuSelection = 1.90f;
                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
                // The first branch also sets menuSelection to 1, so this test only passes when
                // option 2 was shown as chosen on entry.
                if (menuSelection == 2)
                {
                    gameMode = "p1CPUServing";
                    lastGameMode = "p1CPUServing";
                    subGameMode = "proCPU";
                    lastPlayer1s = player1s;
                    maxPoints = 21;
                    menuSelection = 1;
                    fMenuSelection = 1.90f;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                    menuSelection = 1;
                    fMenuSelection = 1.90f;
                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
            }
            // B goes back to the main menu and resets the cursor. lastGameMode is left unchanged
            // here.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "mainMenu";
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.90f;
            }
            // The D-pad or a stick tilt past 0.1 both count. The 200 ms gate on TotalRealTime lets
            // a held input step once per interval, not once per frame.
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -.1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    // Down raises the value, because higher numbers are drawn lower on screen.
                    fMenuSelection += 1;
                    soundBank.PlayCue("ballHitWall1");
                }

            }
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > .1f)
            {
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection -= 1;
                    soundBank.PlayCue("ballHitWall1");
                }

            }
            // Wraps the cursor. From 2.90, a step down gives 3.90, which becomes 1. From 1.90, a
            // step up gives 0.90, which becomes 2.99999 and truncates to option 2.
            if (fMenuSelection > 2.99999f)
            {
                fMenuSelection = 1;
            }
            if (fMenuSelection < 1)
            {
                fMenuSelection = 2.99999f;
            }
        }
        /// <summary>
        /// Truncates fMenuSelection into menuSelection, keeping the previous value in
        /// lastMenuSelection. It then draws the faded table, the title, both options and the info
        /// line for the chosen option.
        /// </summary>
        void DrawCPUMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;
            // An alpha byte of 50 out of 255 draws the table and its lines as a faint backdrop.
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            // The title is centred on the table by taking away half its measured width, and it
            // sits on the table's top edge.
            spriteBatch.DrawString(font4, "CPU Battle Mode!", new Vector2(tableRect.Left + tableRect.Width / 2 - (font4.MeasureString("CPU Battle Mode!").X / 2), tableRect.Top), Color.White);

            // Unselected options are drawn white at 1x scale, at a third-and-a-bit of the
            // back-buffer height, plus 50 or 100 pixels.
            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Normal Mode", new Vector2((graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Normal Mode").X / 2), graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            }
            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "Super Expert Mode", new Vector2((graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Super Expert Mode").X / 2), graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);
            }

            DrawMenuButtons(spriteBatch);
            if (menuSelection == 1)
            {
                // The chosen option is drawn yellow at 1.5x scale. It is centred using the scaled
                // width, 1.5 times the measured width over 2, and raised 6 pixels so the larger
                // text stays around the same spot.
                spriteBatch.DrawString(font5, "Normal Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Normal Mode").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Watch them battle at normal speeds (10 point game)");
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Super Expert Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Super Expert Mode").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Watch two expert CPU's that don't want to lose! (21 points)");
            }
        }
    }
}
