/*
 * Turns physics contacts between the ball, the rods and the table walls into sound cues, particle
 * bursts and hit counters, and also drives the ball's rolling loop and the goal cues. It snaps
 * rods back to their start positions, cycles the table texture, measures the frame rate, and
 * builds and initialises the game. The hit checks share one emitter1/listener1 pair, which is
 * moved to the ball before each cue, and keep their own last-hit times to debounce repeated
 * contacts. The Center methods switch each rod group's collision response on or off, and
 * CheckPlayerHits reads that flag to decide whether a contact counts. The constructor sets up
 * graphics and components, and Initialize creates the physics simulator and XACT audio objects
 * that every other method here uses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace Foosball
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        PlayerIndex player2i = PlayerIndex.Two;
        /// <summary>
        /// Time accumulated by UpdateFPS; after each whole second it holds only the remainder past
        /// that second.
        /// </summary>
        TimeSpan _elapsedTime = TimeSpan.Zero;
        /// <summary>
        /// Both colours use alpha 200. ChangeColors assigns both on every call, so this starting
        /// green lasts only until that method first runs.
        /// </summary>
        Color tableColor = new Color(0, 255, 0, 200);
        Color lineColor = new Color(255, 255, 255, 200);
        /// <summary>
        /// Texture index read by ChangeColors, which keeps it in 1..14 by wrapping at both ends.
        /// </summary>
        int colorMode = 1;

        /// <summary>
        /// Sets isBallHit and the last-hit time from rod contacts, then plays one cue per debounced
        /// hit. Opponent rods are checked in a second pass that is skipped in practice mode.
        /// </summary>
        private void CheckPlayerHits(GameTime gameTime)
        {
            bool isBallHit = false;
            float hitVelocityRatio = 0f;

            // Only the A geometry's flag is tested because the Center methods switch A, B and C of
            // a rod group together.
            if (ballGeom.Collide(r1AGeom) || ballGeom.Collide(r1BGeom) || ballGeom.Collide(r1CGeom))
            {
                if (r1AGeom.CollisionResponseEnabled == true)
                {
                    isBallHit = true;
                    ballHitTime = gameTime.TotalGameTime;
                    // The interval is refreshed on every frame of contact, so a ball held against
                    // a rod keeps the gap at about one 5 ms step and sounds only once, not every
                    // frame.
                    timeBetweenBallHit = ballHitTime - lastBallHitTime;
                    lastBallHitTime = ballHitTime;
                    // The rod speed is scaled into the volume term, e.g. a rod moving at 150 gives
                    // 150 / 300 = 0.5.
                    hitVelocityRatio = r1ABody.LinearVelocity.Length() / 300;
                }
            }
            if (ballGeom.Collide(r2AGeom) || ballGeom.Collide(r2BGeom))
            {
                if (r2AGeom.CollisionResponseEnabled == true)
                {
                    isBallHit = true;
                    ballHitTime = gameTime.TotalGameTime;
                    timeBetweenBallHit = ballHitTime - lastBallHitTime;
                    lastBallHitTime = ballHitTime;
                    hitVelocityRatio = r2ABody.LinearVelocity.Length() / 300;
                }
            }

            // The cue plays only if more than 40 ms have passed since the previous contact frame,
            // which filters out the repeated contacts the solver reports while the ball separates.
            if (isBallHit == true && timeBetweenBallHit.TotalMilliseconds > 40)
            {
                ballHits++;
                // The volume is set on the whole "sounds" category, so it also affects other cues
                // in that category. Example: rod term 0.5 plus ball speed 100 / 200 = 0.5 gives
                // 1.0.
                sounds.SetVolume(hitVelocityRatio + ballBody.LinearVelocity.Length() / 200);
                audioEngine.Update();
                emitter1.Position = new Vector3(ballBody.Position.X, ballBody.Position.Y, 0);
                // The listener sits over the table centre, 100 units off the plane, and the
                // emitter is at the ball, so the cue pans with the ball's position on the table.
                listener1.Position = new Vector3(tableRect.Left + tableRect.Width / 2, tableRect.Top + tableRect.Height / 2, -100);
                soundBank.PlayCue("playerHit1", listener1, emitter1);               
                // Cleared only after a cue plays. A debounced hit leaves it true, but the second
                // test still fails unless an r3 or r4 contact refreshes timeBetweenBallHit.
                isBallHit = false;
            }

            // In practice mode the opponent rods (r3, r4) neither count hits nor make sound.
            if (gameMode != "inPracticeGame")
            {
                if (ballGeom.Collide(r4AGeom) || ballGeom.Collide(r4BGeom) || ballGeom.Collide(r4CGeom))
                {
                    if (r4AGeom.CollisionResponseEnabled == true)
                    {
                        isBallHit = true;
                        ballHitTime = gameTime.TotalGameTime;
                        timeBetweenBallHit = ballHitTime - lastBallHitTime;
                        lastBallHitTime = ballHitTime;
                        hitVelocityRatio = r4ABody.LinearVelocity.Length() / 300;
                    }
                }
                if (ballGeom.Collide(r3AGeom) || ballGeom.Collide(r3BGeom))
                {
                    if (r3AGeom.CollisionResponseEnabled == true)
                    {
                        isBallHit = true;
                        ballHitTime = gameTime.TotalGameTime;
                        timeBetweenBallHit = ballHitTime - lastBallHitTime;
                        lastBallHitTime = ballHitTime;
                        hitVelocityRatio = r3ABody.LinearVelocity.Length() / 300;
                    }
                }

                // Same 40 ms rule as above, sharing lastBallHitTime, so a hit on either side
                // resets the debounce for both.
                if (isBallHit == true && timeBetweenBallHit.TotalMilliseconds > 40)
                {
                    ballHits++;
                    sounds.SetVolume(hitVelocityRatio + ballBody.LinearVelocity.Length() / 200);
                    audioEngine.Update();
                    emitter1.Position = new Vector3(ballBody.Position.X, ballBody.Position.Y, 0);
                    listener1.Position = new Vector3(tableRect.Left + tableRect.Width / 2, tableRect.Top + tableRect.Height / 2, -100);
                    soundBank.PlayCue("playerHit1", listener1, emitter1); 
                }
            }
        }
        /// <summary>
        /// Plays the wall cue and adds particle bursts when the ball touches any of the six border
        /// pieces, debounced separately from rod hits.
        /// </summary>
        private void CheckSideHits(GameTime gameTime)
        {
            bool isBallHit = false;
            if (ballGeom.Collide(leftBorderBottomGeom)
                || ballGeom.Collide(leftBorderTopGeom)
                || ballGeom.Collide(topBorderGeom)
                || ballGeom.Collide(rightBorderTopGeom)
                || ballGeom.Collide(rightBorderBottomGeom)
                || ballGeom.Collide(bottomBorderGeom))
            {
                isBallHit = true;
                sideHitTime = gameTime.TotalGameTime;
                timeBetweenSideHit = sideHitTime - lastSideHitTime;
                lastSideHitTime = sideHitTime;
            }

            // Wall hits use a shorter 20 ms window than rod hits and their own timestamps, so a
            // rod hit does not suppress a wall sound.
            if (isBallHit == true && timeBetweenSideHit.TotalMilliseconds > 20)
            {
                sideHits++;
                // The volume depends only on ball speed, e.g. 150 / 300 = 0.5.
                sounds.SetVolume(ballBody.LinearVelocity.Length() / 300);
                audioEngine.Update();
                emitter1.Position = new Vector3(ballBody.Position.X, ballBody.Position.Y, 0);
                listener1.Position = new Vector3(tableRect.Left + tableRect.Width / 2, tableRect.Top + tableRect.Height / 2, -100);
                soundBank.PlayCue("ballHitWall1", listener1, emitter1); 
                // AddParticles is called four times at the same point, so each wall hit adds four
                // bursts.
                wallHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
                wallHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
                wallHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
                wallHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
            }            
        }
        /// <summary>
        /// Meant to be called each frame. It pans the rolling loop and scales its volume and pitch
        /// from lastBallSpeed.
        /// </summary>
        private void UpdateBallRollingSound()
        {
            // Y is zeroed on both emitter and listener, so only the ball's horizontal offset from
            // the screen centre affects panning. With a 640-wide buffer the centre is 320.
            emitter1.Position = new Vector3(ballBody.Position.X, 0, 0 );
            listener1.Position = new Vector3( graphics.PreferredBackBufferWidth / 2f, 0, -100  );
            ballRollSlow.Apply3D(listener1, emitter1);
            // Speed maps linearly onto volume and saturates, e.g. 200 gives 0.5, and 400 or more
            // gives 1.
            ballRoll.SetVolume(MathHelper.Clamp(lastBallSpeed / 400, 0, 1));
            // The "Pitch" cue variable is fed the raw speed capped to 0..300, not a normalised
            // value.
            ballRollSlow.SetVariable("Pitch", MathHelper.Clamp(lastBallSpeed, 0, 300));
            audioEngine.Update();
       }
        /// <summary>
        /// Bursts particles at the ball, stops the rolling loop, and picks a goal cue by ball
        /// speed, choosing one of three variants at random.
        /// </summary>
        private void PlayGoalSound()
        {
            playerHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
            playerHitFX.AddParticles(new Vector2(ballBody.Position.X, ballBody.Position.Y));
            // The rolling loop is paused, not stopped, so the same cue instance can resume later.
            ballRollSlow.Pause();
            // The speed is kept in a field as well as being used here to pick the band.
            ballSpeedAtGoal = ballBody.LinearVelocity.Length();
            // Example: a goal at speed 150 gives 150 / 200 + 0.25 = 1.0.
            sounds.SetVolume(ballBody.LinearVelocity.Length() / 200 + .25f);
            audioEngine.Update();
            emitter1.Position = new Vector3(ballBody.Position.X, 0, 0);
            listener1.Position = new Vector3(tableRect.Left + tableRect.Width / 2, tableRect.Top + tableRect.Height / 2, -100);

            // A new Random is created on each call.
            Random rand = new Random();
            int randomChoice;
            if( ballSpeedAtGoal < 100 )
            {
                // NextDouble is in [0, 1), so times 3 and truncated it gives 0, 1 or 2, and adding
                // 1 maps that onto cue variants 1..3 with equal chance.
                randomChoice = (int)(rand.NextDouble() * 3 ) + 1;
                if (randomChoice == 1)
                {
                    soundBank.PlayCue("goalSlow1", listener1, emitter1);
                }
                if (randomChoice == 2)
                {
                    soundBank.PlayCue("goalSlow2", listener1, emitter1);
                }
                if (randomChoice == 3)
                {
                    soundBank.PlayCue("goalSlow3", listener1, emitter1);
                }
            }
            // The bands are half-open: below 100 is slow, 100 up to but not including 200 is
            // medium, and 200 or more is hard. E.g. 150 picks a goalMedium cue and 200 picks a
            // goalHard cue. Exactly one band matches any speed.
            if (ballSpeedAtGoal >= 100 && ballSpeedAtGoal < 200)
            {
                randomChoice = (int)(rand.NextDouble() * 3) + 1;
                if (randomChoice == 1)
                {
                    soundBank.PlayCue("goalMedium1", listener1, emitter1);
                }
                if (randomChoice == 2)
                {
                    soundBank.PlayCue("goalMedium2", listener1, emitter1);
                }
                if (randomChoice == 3)
                {
                    soundBank.PlayCue("goalMedium3", listener1, emitter1);
                }
            }
            if (ballSpeedAtGoal >= 200)
            {
                randomChoice = (int)(rand.NextDouble() * 3) + 1;
                if (randomChoice == 1)
                {
                    soundBank.PlayCue("goalHard1", listener1, emitter1);
                }
                if (randomChoice == 2)
                {
                    soundBank.PlayCue("goalHard2", listener1, emitter1);
                }
                if (randomChoice == 3)
                {
                    soundBank.PlayCue("goalHard3", listener1, emitter1);
                }
            }
        }
        /// <summary>
        /// Returns player one's rod groups (r1 with three men, r2 with two) to their start
        /// positions, clamps each axis against its swing limits, and sets each group's collision
        /// response.
        /// </summary>
        private void CenterPlayer1()
        {
            // ResetDynamics clears the accumulated motion first, so the bodies do not keep their
            // old velocity after being moved.
            r1ABody.ResetDynamics();
            r1BBody.ResetDynamics();
            r1CBody.ResetDynamics();
            r2ABody.ResetDynamics();
            r2BBody.ResetDynamics();
            r1ABody.Position = r1Ao;
            r1BBody.Position = r1Bo;
            r1CBody.Position = r1Co;
            r2ABody.Position = r2Ao;
            r2BBody.Position = r2Bo;

            // X is clamped to just inside the limit (0.1 short), so the position no longer meets
            // the >= / <= test. Y below is put exactly on the limit.
            if (r1BBody.Position.X - r1Bo.X >= maxSwingDist1.X)
            {
                r1ABody.Position = new Vector2(r1Ao.X + maxSwingDist1.X - .1f, r1ABody.Position.Y);
                r1ABody.LinearVelocity.X = 0;
                r1BBody.Position = new Vector2(r1Bo.X + maxSwingDist1.X -.1f, r1BBody.Position.Y);
                r1BBody.LinearVelocity.X = 0;
                r1CBody.Position = new Vector2(r1Co.X + maxSwingDist1.X -.1f, r1CBody.Position.Y);
                r1CBody.LinearVelocity.X = 0;
            }
            // The lower X limit mirrors the upper one: the origin minus maxSwingDist1.X plus 0.1.
            if (r1BBody.Position.X - r1Bo.X <= -maxSwingDist1.X)
            {
                r1ABody.Position = new Vector2(r1Ao.X - maxSwingDist1.X + .1f, r1ABody.Position.Y);
                r1ABody.LinearVelocity.X = 0;
                r1BBody.Position = new Vector2(r1Bo.X - maxSwingDist1.X + .1f, r1BBody.Position.Y);
                r1BBody.LinearVelocity.X = 0;
                r1CBody.Position = new Vector2(r1Co.X - maxSwingDist1.X + .1f, r1CBody.Position.Y);
                r1CBody.LinearVelocity.X = 0;
            }

            // The whole group moves by rod B's offset, so A, B and C stay aligned with one
            // another.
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
            // Collision response is off when rod B is within 1 unit of its negative X limit. With
            // maxSwingDist1.X = 20, for example, any offset below -19 disables it, and
            // CheckPlayerHits then ignores contacts for that group.
            if (r1BBody.Position.X - r1Bo.X < -maxSwingDist1.X + 1f)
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
            // Rod group r2 has only A and B and uses maxSwingDist2 in place of maxSwingDist1.
            if (r2BBody.Position.X - r2Bo.X >= maxSwingDist2.X)
            {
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
            // Same 1-unit band at the negative X limit as above, but measured against
            // maxSwingDist2.
            if (r2BBody.Position.X - r2Bo.X < -maxSwingDist2.X + 1f)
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
        /// <summary>
        /// Mirror of CenterPlayer1 for the opposing rods: r3 (two men, maxSwingDist2) and r4 (three
        /// men, maxSwingDist1).
        /// </summary>
        private void CenterPlayer2()
        {
            r4ABody.ResetDynamics();
            r4BBody.ResetDynamics();
            r4CBody.ResetDynamics();
            r3ABody.ResetDynamics();
            r3BBody.ResetDynamics();
            r3ABody.Position = r3Ao;
            r3BBody.Position = r3Bo;
            r4ABody.Position = r4Ao;
            r4BBody.Position = r4Bo;
            r4CBody.Position = r4Co;

            // The clamping matches CenterPlayer1, with the X limit set 0.1 inside and the Y limit
            // set exactly.
            if (r3BBody.Position.X - r3Bo.X >= maxSwingDist2.X)
            {
                r3ABody.Position = new Vector2(r3Ao.X + maxSwingDist2.X - .1f, r3ABody.Position.Y);
                r3ABody.LinearVelocity.X = 0;
                r3BBody.Position = new Vector2(r3Bo.X + maxSwingDist2.X - .1f, r3BBody.Position.Y);
                r3BBody.LinearVelocity.X = 0;
            }
            if (r3BBody.Position.X - r3Bo.X <= -maxSwingDist2.X)
            {
                r3ABody.Position = new Vector2(r3Ao.X - maxSwingDist2.X + .1f, r3ABody.Position.Y);
                r3ABody.LinearVelocity.X = 0;
                r3BBody.Position = new Vector2(r3Bo.X - maxSwingDist2.X + .1f, r3BBody.Position.Y);
                r3BBody.LinearVelocity.X = 0;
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
            // The subtraction is reversed, so response is disabled near the positive X limit. With
            // offset = position - origin, this is on only while the offset is below
            // maxSwingDist2.X - 1, which suits a rod facing the other way.
            if (r3Bo.X - r3BBody.Position.X > -maxSwingDist2.X + 1f)
            {
                r3AGeom.CollisionResponseEnabled = true;
                r3BGeom.CollisionResponseEnabled = true;
            }
            else
            {
                r3AGeom.CollisionResponseEnabled = false;
                r3BGeom.CollisionResponseEnabled = false;
            }
            
            // The three-man r4 group uses the same limits as player one's r1 group.
            if (r4BBody.Position.X - r4Bo.X >= maxSwingDist1.X)
            {
                r4ABody.Position = new Vector2(r4Ao.X + maxSwingDist1.X - .1f, r4ABody.Position.Y);
                r4ABody.LinearVelocity.X = 0;
                r4BBody.Position = new Vector2(r4Bo.X + maxSwingDist1.X - .1f, r4BBody.Position.Y);
                r4BBody.LinearVelocity.X = 0;
                r4CBody.Position = new Vector2(r4Co.X + maxSwingDist1.X - .1f, r4CBody.Position.Y);
                r4CBody.LinearVelocity.X = 0;
            }
            if (r4BBody.Position.X - r4Bo.X <= -maxSwingDist1.X)
            {
                r4ABody.Position = new Vector2(r4Ao.X - maxSwingDist1.X + .1f, r4ABody.Position.Y);
                r4ABody.LinearVelocity.X = 0;
                r4BBody.Position = new Vector2(r4Bo.X - maxSwingDist1.X + .1f, r4BBody.Position.Y);
                r4BBody.LinearVelocity.X = 0;
                r4CBody.Position = new Vector2(r4Co.X - maxSwingDist1.X + .1f, r4CBody.Position.Y);
                r4CBody.LinearVelocity.X = 0;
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
            // Same reversed test as r3, disabling r4 within 1 unit of its positive X limit.
            if (r4Bo.X - r4BBody.Position.X > -maxSwingDist1.X + 1f )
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
        /// <summary>
        /// Steps colorMode with the D-pad on player1s and applies the matching texture. It runs
        /// every call, so tableTexture is reassigned even when no button is pressed.
        /// </summary>
        private void ChangeColors(GameTime gameTime)
        {
            // Holding a direction repeats at most every 200 ms. TotalRealTime is used, so the
            // repeat rate follows wall-clock time, not the fixed game step.
            if(player1s.IsButtonDown(Buttons.DPadLeft) && gameTime.TotalRealTime - lastColorChangeTime > new TimeSpan(0, 0, 0, 0, 200) )
            {
                colorMode--;
                lastColorChangeTime = gameTime.TotalRealTime;
                // Stepping below 1 wraps to 14, and above 14 wraps to 1, so the value always stays
                // in 1..14.
                if(colorMode<1)
                {
                    colorMode = 14;
                }
            }
            if (player1s.IsButtonDown(Buttons.DPadRight) && gameTime.TotalRealTime - lastColorChangeTime > new TimeSpan(0, 0, 0, 0, 200))
            {
                colorMode++;
                lastColorChangeTime = gameTime.TotalRealTime;
                if (colorMode > 14)
                {
                    colorMode = 1;
                }
            }
            // Every mode sets the same tint and line colour, so only the texture differs between
            // modes.
            if (colorMode == 1)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = wood1;
            }
            if (colorMode == 2)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = wood2;
            }
            if (colorMode == 3)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = plank1;
            }
            if (colorMode == 4)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = plank2;
            }
            if (colorMode == 5)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = marble1;
            }
            if (colorMode == 6)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = marble2;
            }
            if (colorMode == 7)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = water1;
            }
            if (colorMode == 8)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = water2;
            }
            if (colorMode == 9)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = ice1;
            }
            if (colorMode == 10)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = ice2;
            }
            if (colorMode == 11)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = sand1;
            }
            if (colorMode == 12)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = sand2;
            }
            if (colorMode == 13)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = pebble;
            }
            if (colorMode == 14)
            {
                tableColor = new Color(200, 200, 200, 200);
                lineColor = new Color(255, 255, 255, 200);
                tableTexture = bubble;
            }
        }

        /// <summary>
        /// Once more than one second has piled up, copies the frames counted so far into _frameRate
        /// and starts a new count.
        /// </summary>
        private void UpdateFPS(GameTime gameTime)
        {
            _elapsedTime += gameTime.ElapsedGameTime;

            if (_elapsedTime > TimeSpan.FromSeconds(1))
            {
                // Subtracting one second instead of zeroing keeps the overshoot, so later
                // one-second windows do not drift.
                _elapsedTime -= TimeSpan.FromSeconds(1);
                _frameRate = _frameCounter;
                _frameCounter = 0;
            }
        }
        /// <summary>
        /// Maps NextDouble's [0, 1) onto [min, max), e.g. min 2, max 6 and a draw of 0.25 give 2 +
        /// 0.25 * 4 = 3. If min is greater than max, the result lies between them in reverse.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public SpriteBatch SpriteBatch
        {
            get
            {
                return spriteBatch;
            }
        }

        /// <summary>
        /// One static generator shared by RandomBetween and every caller of this property.
        /// </summary>
        public static Random Random
        {
            get
            {
                return random;
            }
        }

        /// <summary>
        /// The GraphicsDeviceManager has to be created here, because the device is built later from
        /// the preferred settings set below.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The particle systems are added as components, so the framework initialises, updates
            // and draws them along with the game.
            wallHitFX = new WallHitParticleSystem(this, 9);
            Components.Add(wallHitFX);

            playerHitFX = new PlayerHitParticleSystem(this, 9);
            Components.Add(playerHitFX);

            smokeTrail = new SmokeTrailParticleSystem(this, 9);
            Components.Add(smokeTrail);

            // GamerServicesComponent has to be registered for the GamerServices APIs to work.
            Components.Add(new GamerServicesComponent(this));

            // With vsync off and a fixed 5 ms step, Update is aimed at 200 calls per second and is
            // not tied to the display refresh.
            graphics.SynchronizeWithVerticalRetrace = false;
            this.TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 5);
            this.IsFixedTimeStep = true;
            // 640x480 in full screen. UpdateBallRollingSound uses this width to place the
            // listener.
            graphics.PreferredBackBufferWidth = 640;
            graphics.PreferredBackBufferHeight = 480;
            graphics.IsFullScreen = true;
        }

        /// <summary>
        /// Creates the physics simulator and audio objects before base.Initialize, so the content
        /// loading it triggers can use them.
        /// </summary>
        protected override void Initialize()
        {
            // Zero gravity, since the table is seen from above.
            PhysicsSimulator = new FarseerGames.FarseerPhysics.PhysicsSimulator(new Vector2(0, 0));
            // Caps the number of contact points found per collision.
            PhysicsSimulator.MaxContactsToDetect = 2;

            primitiveBatch = new PrimitiveBatch(graphics.GraphicsDevice);

            // The engine is loaded from its settings file first, because the wave bank and sound
            // bank are both created from it.
            audioEngine = new AudioEngine("Content\\Audio\\FoosballSounds.xgs");
            waveBank = new WaveBank(audioEngine, "Content\\Audio\\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content\\Audio\\Sound Bank.xsb");
            emitter1 = new AudioEmitter();
            emitter2 = new AudioEmitter();
            listener1 = new AudioListener();
            sounds = audioEngine.GetCategory("sounds");
            applause = audioEngine.GetCategory("applause");

            // GetCue returns a separate instance each time, so ballRollSlow and ball2RollSlow can
            // play and be paused independently although they use the same cue name.
            ballRollSlow = soundBank.GetCue("ballLoopSlow");
            ball2RollSlow = soundBank.GetCue("ballLoopSlow");
            ballRollMedium = soundBank.GetCue("ballLoopMedium");
            // Both fields fetch the same "ballRolling" category, so a volume set through either
            // applies to that one category.
            ballRoll = audioEngine.GetCategory("ballRolling");
            ballRoll2 = audioEngine.GetCategory("ballRolling");
            ballRoll.SetVolume(.5f);
            ballRoll2.SetVolume(.5f);

            // Scores and hit counters start at zero for a new game.
            p1Score = 0;
            p2Score = 0;

            ballHits = 0;
            sideHits = 0;
            

            // Called last, because base.Initialize goes on to initialise components and load
            // content, which may use the fields set above.
            base.Initialize();
        }
    }
}
