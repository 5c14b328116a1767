/*
 * Draws and handles the single-player menus: a CPU difficulty list, a scoring list, an in-game
 * pause list and an end-of-match list. Each Draw method turns the float fMenuSelection into the
 * integer menuSelection, and each Handle method acts on that integer, so a move made by a handler
 * shows up in menuSelection only after the next draw. Handlers read controller one through
 * player1s and lastPlayer1s and react only to buttons that were up in the previous state. They
 * step fMenuSelection on up or down input at most once per 200 ms and switch screens by setting
 * the gameMode string. In trial mode the second and third entries of the difficulty and scoring
 * lists are dimmed, and the scoring handler offers the marketplace for them instead of starting a
 * match.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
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
        /// Renders the difficulty list over a faded table. Unselected rows are drawn first in
        /// white, then DrawMenuButtons runs, then the selected row is drawn enlarged in yellow with
        /// its description, so the highlight lands on top of the buttons.
        /// </summary>
        private void DrawSingleplayerCPUMenu()
        {
            // Stores the index from the previous draw in lastMenuSelection before it is
            // overwritten.
            lastMenuSelection = menuSelection;
            // The cast truncates toward zero, so 1.9 gives 1, 2.9 gives 2 and 3.99999 gives 3; any
            // fraction left after stepping never changes which row is selected.
            menuSelection = (int)fMenuSelection;
            
            // Alpha 50 out of 255 fades the table texture and its lines into a dim backdrop behind
            // the menu text.
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B,(byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            
            // Centres the title on tableRect by subtracting half its measured width, and places it
            // on the table's top edge.
            spriteBatch.DrawString(font4, "CPU Difficulty", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("CPU Difficulty").X / 2, tableRect.Top), Color.White);

            if (!IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    // Rows are 50 pixels apart below a baseline of the back buffer height divided
                    // by 3.5; with a 720 pixel buffer the baseline is about 205.7, so the rows sit
                    // near 255.7, 305.7 and 355.7.
                    spriteBatch.DrawString(font5, "Easy", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Easy").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50), Color.White);
                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "Medium", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Medium").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100), Color.White);
                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "Hard", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Hard").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150), Color.White);
                }
            }

            // In the trial build Easy stays plain white, while Medium and Hard are drawn with
            // alpha 75 so they look unavailable.
            if (IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    spriteBatch.DrawString(font5, "Easy", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Easy").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50), Color.White);
                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "Medium", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Medium").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100), new Color(255, 255, 255, 75));
                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "Hard", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Hard").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150), new Color(255, 255, 255, 75));
                }
            }
            DrawMenuButtons(spriteBatch);
            
            // Draw last button, hightlight it, and draw the info label

            if (!IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    // At scale 1.5 the measured width is also multiplied by 1.5 before halving so
                    // the larger text stays centred; the text grows down and right from its
                    // top-left origin, so it is raised 6 pixels to stay near the row's line.
                    spriteBatch.DrawString(font5, "Easy", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Easy").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    // Only the selected row gets a description, drawn by DrawInfoLabel.
                    DrawInfoLabel(spriteBatch, "An easy challenge");
                }
                
                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "Medium", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Medium").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "For the average player");
                }
                
                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "Hard", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Hard").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150f - 6f), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Hope you are good at this!");
                }
            }

            if (IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    spriteBatch.DrawString(font5, "Easy", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Easy").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "An easy challenge");
                }

                if (menuSelection == 2)
                {
                    // Locked entries are highlighted in yellow at alpha 100 and their description
                    // becomes a purchase prompt instead of a difficulty hint.
                    spriteBatch.DrawString(font5, "Medium", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Medium").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100f - 6), new Color(255, 255, 0, 100), 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Available in the full game!  Press X to buy now.");
                }

                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "Hard", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Hard").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150f - 6f), new Color(255, 255, 0, 100), 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Available in the full game!  Press X to buy now.");
                }
            }
        }

        /// <summary>
        /// Runs while the scoring list is open. X opens the marketplace for a locked entry in trial
        /// mode, and A starts a match with the chosen point limit. B returns to the difficulty
        /// list, and up or down moves the selection with wrap-around.
        /// </summary>
        private void HandleSingleplayerScoringMenu(GameTime gameTime)
        {
            // Edge test: the button must be down now and up in the previous state, so holding a
            // button fires only once.
            if (player1s.IsButtonDown(Buttons.X) && lastPlayer1s.IsButtonUp(Buttons.X))
            {
                if (menuSelection == 2 || menuSelection == 3)
                {
                    if (IsTrialMode)
                    {
                        // Looks up the gamer signed in on player1i's controller; the marketplace
                        // opens only when that lookup gives a gamer.
                        SignedInGamer g = Gamer.SignedInGamers[player1i];
                        if (g != null)
                        {
                            Guide.ShowMarketplace(player1i);
                        }
                    }
                }
            }

            // The click cue plays on every A press, even on a locked trial entry where nothing
            // else happens.
            if ((player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)))
            {
                soundBank.PlayCue("playerHit1");

                // The branches are tested in the order 1, 2, 3 and each one resets menuSelection
                // to 1; since the earlier tests have already run, the reset cannot trigger another
                // branch in the same call. Putting the test for 1 last would make every choice
                // also run the Easy branch.
                if (menuSelection == 1)
                {
                    // Switches to the p1SingleplayerServing mode with scores zeroed and both sides
                    // centred.
                    gameMode = "p1SingleplayerServing";
                    // Copying the current state into lastPlayer1s marks this A press as already
                    // seen, so a handler that checks the same state afterwards does not count it
                    // as a new press.
                    lastPlayer1s = player1s;
                    // 10 matches the First to 10 Points row drawn at position 1 of the scoring
                    // list.
                    maxPoints = 10;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                    menuSelection = 1;
                    // 1.9 truncates to 1 at the next draw, so the next screen opens on its first
                    // entry; one step down gives 2.9, then 3.9, and 4.9 wraps back to 1.
                    fMenuSelection = 1.9f;

                    // Re-enables five physics bodies before play begins; each of the three start
                    // branches does the same.
                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
                
                // Ignored in trial mode, where the A press only plays the sound.
                if (menuSelection == 2 && !IsTrialMode)
                {
                    gameMode = "p1SingleplayerServing";
                    lastPlayer1s = player1s;
                    maxPoints = 21;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
                
                if (menuSelection == 3 && !IsTrialMode)
                {
                    gameMode = "p1SingleplayerServing";
                    lastPlayer1s = player1s;
                    // -1 is the value stored for the Play to Infinity row instead of a positive
                    // limit.
                    maxPoints = -1;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
            }

            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                // B goes back to the difficulty list with its first entry selected.
                gameMode = "singleplayerCPUMenu";
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }

            // The stick counts only beyond a dead zone of 0.1, and the D-pad and the stick drive
            // the same step.
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                // While the input is held, the selection moves once every 200 ms of real time.
                // lastMenuChangeTime is shared by all of these handlers, so a step made on another
                // menu within the last 200 ms also delays this one.
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection += 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection -= 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // Wrap-around for three entries. Stepping down from 3.x reaches 4.x and returns to 1;
            // stepping up below 1 jumps to 3.99999, which truncates to 3. The test is strictly
            // greater, so the value 3.99999 itself is kept.
            if (fMenuSelection > 3.99999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1f)
            {
                fMenuSelection = 3.99999f;
            }
        }

        /// <summary>
        /// Uses the same layout as the difficulty list, with the three point-limit rows in the
        /// order that HandleSingleplayerScoringMenu maps to maxPoints 10, 21 and -1.
        /// </summary>
        private void DrawSingleplayerScoringMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            
            spriteBatch.DrawString(font4, "Scoring", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("Scoring").X / 2, tableRect.Top), Color.White);

            if (!IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 10 Points").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50), Color.White);
                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 21 Points").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100), Color.White);
                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play to Infinity").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150), Color.White);
                }
            }

            // The trial build dims the 21-point and infinite rows with alpha 75.
            if (IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 10 Points").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50), Color.White);
                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 21 Points").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100), new Color(255, 255, 255, 75));
                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play to Infinity").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150), new Color(255, 255, 255, 75));
                }
            }
            DrawMenuButtons(spriteBatch);
            
            // Draw last button, hightlight it, and draw the info label

            if (!IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("First to 10 Points").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "First to 10 points wins the game");
                }

                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("First to 21 Points").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "First to 21 points wins the game");
                }

                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Play to Infinity").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150f - 6f), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Just play until your arms get tired");
                }
            }

            if (IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("First to 10 Points").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "First to 10 points wins the game");
                }

                if (menuSelection == 2)
                {
                    // The locked highlight here uses yellow at alpha 75, fainter than the alpha
                    // 100 used by the difficulty list.
                    spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("First to 21 Points").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100f - 6), new Color(255, 255, 0, 75), 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Available in the full game!  Press X to buy now.");
                }

                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Play to Infinity").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150f - 6f), new Color(255, 255, 0, 75), 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
                    DrawInfoLabel(spriteBatch, "Available in the full game!  Press X to buy now.");
                }
            }
        }

        /// <summary>
        /// Pause-menu handler. A on Resume, or B, returns to the mode in lastGameMode, and A on
        /// Restart Game restarts the match. A on Exit Game goes to the main menu.
        /// </summary>
        private void HandleIngameSingleplayerMenu(GameTime gameTime)
        {
            if ((player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)))
            {
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    gameMode = lastGameMode;

                    // The slow rolling cue is resumed only when it is paused and the saved mode is
                    // not one of the two serving modes.
                    if (ballRollSlow.IsPaused && lastGameMode != "p1SingleplayerServing" && lastGameMode != "p2SingleplayerServing")
                    {
                        ballRollSlow.Resume();
                    }
                    
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
                
                if (menuSelection == 2)
                {
                    // Restart keeps maxPoints, so the same limit applies; only the scores and the
                    // positions are reset. Unlike the start branches of the scoring menu, it
                    // leaves the physics bodies as they are.
                    gameMode = "p1SingleplayerServing";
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
                    // Clears subGameMode when leaving to the main menu.
                    subGameMode = "";

                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }

            // B does the same as choosing Resume but plays the back cue instead of the click.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = lastGameMode;

                if (ballRollSlow.IsPaused && lastGameMode != "p1SingleplayerServing" && lastGameMode != "p2SingleplayerServing")
                {
                    ballRollSlow.Resume();
                }

                lastPlayer1s = player1s;

                menuSelection = 1;
                fMenuSelection = 1.9f;
            }

            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection += 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection -= 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // Uses the same three-entry wrap as the scoring menu, between 1 and 3.99999.
            if (fMenuSelection > 3.99999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1f)
            {
                fMenuSelection = 3.99999f;
            }
        }

        /// <summary>
        /// Draws Resume, Restart Game and Exit Game over the faded table with no title and no info
        /// label; the selected row is drawn after DrawMenuButtons, enlarged and yellow.
        /// </summary>
        private void DrawIngameSingleplayerMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            
            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Resume").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50), Color.White);
            }

            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Restart Game").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100), Color.White);
            }

            if (menuSelection != 3)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150), Color.White);
            }
            
            DrawMenuButtons(spriteBatch);
            
            // Draw last button and hightlight it
            
            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Resume").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 50f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }

            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Restart Game").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 100f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }

            if (menuSelection == 3)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Exit Game").X * 1.5f) / 2, (graphics.PreferredBackBufferHeight / 3.5f) + 150f - 6), Color.Yellow, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// End-of-match handler with two entries. A on entry 1 restarts with the same maxPoints,
        /// and A on entry 2 goes to the main menu. B is not handled, so A is the only way off this
        /// screen.
        /// </summary>
        private void HandleSingleplayerWinMenu(GameTime gameTime)
        {
            if ((player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A)))
            {
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    gameMode = "p1SingleplayerServing";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                    // As with the pause menu's Restart Game, only the scores and positions are
                    // reset before serving again.
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                }

                if (menuSelection == 2)
                {
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;
                    subGameMode = "";

                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }

            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1f)
            {
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection += 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1f)
            {
                if ((gameTime.TotalRealTime - lastMenuChangeTime) > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection -= 1;

                    soundBank.PlayCue("ballHitWall1");
                }
            }

            // Two-entry wrap: stepping down from 2.x reaches 3.x and returns to 1, and stepping up
            // from 1.x goes to 2.99999, which truncates to 2.
            if (fMenuSelection > 2.99999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1f)
            {
                fMenuSelection = 2.99999f;
            }
        }
    }
}
