/*
 * Handles and draws the two-player menu screens: pairing a second controller, picking normal or
 * pro play, picking a point target, the in-game pause menu and the end-of-game screen. Each screen
 * has a Handle method that reads player 1's pad and changes the shared gameMode string, and a Draw
 * method that renders it. The two methods share fMenuSelection, a float cursor moved in whole
 * steps, and menuSelection, its integer part. Only the Draw methods recompute menuSelection from
 * the float, so a Handle method acts on the value from the most recent Draw call. Confirm presses
 * are edge-detected against lastPlayer1s, and cursor moves are rate-limited through
 * lastMenuChangeTime.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
#endregion

namespace Foosball
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //Multiplayer Start Menu
        #region Multiplayer Start Menu
        private void HandleMPStartMenu(GameTime gameTime)
        {
            // player2i is reset to pad Two on every call, so it stays Two until some other pad
            // presses Start.
            player2i = PlayerIndex.Two;
            // Pads are polled in order One to Four, and the loop stops at the first pad that
            // either claims player 2 or backs out. When several pads press at once, the
            // lowest-numbered one wins.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState state = GamePad.GetState(i);

                // The pad already assigned to player 1 cannot claim player 2. Start is read as a
                // held state, not an edge, so it acts on any frame the button is down.
                if (state.Buttons.Start == ButtonState.Pressed && i != player1i)
                {
                    player2i = i;
                    soundBank.PlayCue("playerHit1");
                    gameMode = "multiplayerMenu";
                    break;
                }

                //Check for any back buttons
                else if (state.Buttons.B == ButtonState.Pressed)
                {
                    // B on any pad, including player 1's, returns to the main menu. It is checked
                    // for a pad only when that pad did not take the Start branch above.
                    soundBank.PlayCue("goalMedium2");
                    gameMode = "mainMenu";
                    break;
                }
            }
        }
        /// <summary>
        /// Draws the waiting screen over a faded table. It has no selectable items, but it still
        /// refreshes menuSelection from fMenuSelection like the other Draw methods.
        /// </summary>
        private void DrawMPStartMenu()
        {
            lastMenuSelection = menuSelection;
            // Truncation turns the float cursor into an item number: 1.9 gives 1, and 2.99999
            // gives 2.
            menuSelection = (int)fMenuSelection;

            // The table texture and its line overlay are drawn with alpha 50 out of 255, so the
            // menu text sits over a faint table.
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);

            //Heading
            spriteBatch.DrawString(font4, "2 Player Mode", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("2 Player Mode").X / 2 + 4, tableRect.Top + 4), Color.Black);
            // The black copy above it is offset 4 pixels to form a drop shadow. This white copy is
            // centred by subtracting half the measured text width from the table's horizontal
            // midpoint.
            spriteBatch.DrawString(font4, "2 Player Mode", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("2 Player Mode").X / 2, tableRect.Top), Color.White);

            //Sub-heading
            spriteBatch.DrawString(font5, "Player 2 Press Start...", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Player 2 Press Start...").X * 1.5f / 2 + 2, (tableRect.Bottom - 35)), Color.Black, 0, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0);
            // The text is drawn at scale 1.5, so the centring uses the measured width times 1.5.
            // The black copy, 2 pixels to the right and lower, is its shadow.
            spriteBatch.DrawString(font5, "Player 2 Press Start...", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Player 2 Press Start...").X * 1.5f / 2, (tableRect.Bottom - 37)), Color.White, 0, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0);

            //Run-down
            spriteBatch.Draw(controlsButtonB, new Vector2(tableRect.Left + 10, tableRect.Bottom + 5), null, Color.White, 0, new Vector2(), 0.3f, SpriteEffects.None, 0);
            // The B icon is drawn at 30% size at the table's lower-left corner, with its label
            // just to the right.
            spriteBatch.DrawString(font6, "Back", new Vector2(tableRect.Left + 38, tableRect.Bottom + 6), Color.White);
        }
        #endregion

        //Multiplayer Menu
        #region Multiplayer Menu
        void HandleMultiplayerMenu(GameTime gameTime)
        {
            //First check for A button presses
            #region Check for A Button
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                // Reacts only on the frame A goes down, comparing player1s with lastPlayer1s, so
                // holding A does not repeat. The item chosen is menuSelection as last set by
                // DrawMultiplayerMenu.
                soundBank.PlayCue("playerHit1");

                // The branches are separate ifs in ascending order, and each resets menuSelection
                // to 1, so a later, higher-numbered branch cannot also fire. Putting the item 1
                // check after the item 2 check would let choice 2 run both.
                if (menuSelection == 1)
                {
                    gameMode = "multiplayerScoringMenu";
                    // subGameMode keeps the normal or pro choice after this menu is left; item 2
                    // stores "proMultiplayer" instead.
                    subGameMode = "normalMultiplayer";
                    // Copying the current state into lastPlayer1s makes the rest of this method
                    // treat every pressed button as already held. So a B press in the same frame
                    // cannot also trigger the B branch below.
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    // 1.9 truncates to item 1 and sits just under 2, so one step down gives 2.9,
                    // which truncates to item 2.
                    fMenuSelection = 1.9f;
                }
                if (menuSelection == 2)
                {
                    gameMode = "multiplayerScoringMenu";
                    subGameMode = "proMultiplayer";
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }
            #endregion

            #region Check for B Button
            // B goes back to the main menu, using the same edge test and cursor reset as A.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "mainMenu";
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }
            #endregion

            //Check for Down Buttons
            #region Check Down
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    // Down and up share lastMenuChangeTime, so a held control moves the cursor at
                    // most once per 200 ms of real time. Stick tilt beyond 0.1 counts as a press.
                    // Down is checked first and stamps the time, so holding both moves down.
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    // Adding exactly 1 keeps the fractional part, so the cursor moves by one whole
                    // item, for example 1.9 to 2.9.
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            //Check for Up Buttons
            #region Check Up
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    // Up subtracts one whole item; the wrap checks below keep the result inside 1
                    // to 2.99999.
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            //Check for the menu stuff
            #region int Check
            if (fMenuSelection > 2.99999f)
            {
                // Wrap-around for two items: stepping down from 2.9 gives 3.9, which exceeds
                // 2.99999 and returns to 1.
                fMenuSelection = 1;
            }
            if (fMenuSelection < 1)
            {
                // Stepping up from 1.9 gives 0.9, which wraps to 2.99999. Truncation then selects
                // the last item, 2, at the highest value that still belongs to it.
                fMenuSelection = 2.99999f;
            }
            #endregion
        }

        /// <summary>
        /// Draws the unselected items plain and white, then draws the selected one on its own,
        /// enlarged and yellow, with a description passed to DrawInfoLabel.
        /// </summary>
        private void DrawMultiplayerMenu()
        {
            //for vertical scale.. scrolling at the factor of lines
            #region int and float Conversion
            lastMenuSelection = menuSelection;
            // Handle methods read menuSelection, so this refresh decides which item the next A
            // press acts on.
            menuSelection = (int)fMenuSelection;
            #endregion

            //Draw the table
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            // Same faded table backdrop as the other screens, at alpha 50.
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);

            //Draw the headings
            spriteBatch.DrawString(font4, "2 Player Mode", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("2 Player Mode").X / 2, tableRect.Top), Color.White);

            // The selected item is skipped here so its plain copy does not show under the enlarged
            // one. Rows start at the back-buffer height divided by 3.5, plus 50, and are 50 pixels
            // apart; with a height of 700 the first row is at y 250.
            if (menuSelection != 1) spriteBatch.DrawString(font5, "Normal Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Normal Mode").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            if (menuSelection != 2) spriteBatch.DrawString(font5, "Pro Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Pro Mode").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);

            // DrawMenuButtons is called between the plain rows and the highlighted row, so the
            // highlight is drawn after it.
            DrawMenuButtons(spriteBatch);

            if (menuSelection == 1)
            {
                // At scale 1.5 the width used for centring is multiplied by 1.5, and the row is
                // raised 6 pixels to allow for the taller text.
                spriteBatch.DrawString(font5, "Normal Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Normal Mode").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
                DrawInfoLabel(spriteBatch, "Play at normal speeds");
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Pro Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Pro Mode").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
                DrawInfoLabel(spriteBatch, "Play a high-intensity game");
            }
        }

        #endregion

        //Multiplayer Scoring Menu
        #region Multiplayer Scoring Menu
        void HandleMultiplayerScoringMenu(GameTime gameTime)
        {
            //First check for A button presses
            #region Check for A Button
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                // Every choice starts a match with player 1 serving and both scores at zero. It
                // also calls CenterPlayer1 and CenterPlayer2 and enables the five bodies r3ABody
                // to r4CBody. The choices differ only in maxPoints.
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    gameMode = "p1MultiplayerServing";
                    lastPlayer1s = player1s;
                    // First to 10 points.
                    maxPoints = 10;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    // Enabled is set on these Farseer bodies before play begins. All three
                    // branches repeat this, so any change to the set of bodies must be made in
                    // each branch.
                    r3ABody.Enabled = true;
                    r3BBody.Enabled = true;
                    r4ABody.Enabled = true;
                    r4BBody.Enabled = true;
                    r4CBody.Enabled = true;
                }
                if (menuSelection == 2)
                {
                    gameMode = "p1MultiplayerServing";
                    lastPlayer1s = player1s;
                    // First to 21 points.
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
                if (menuSelection == 3)
                {
                    gameMode = "p1MultiplayerServing";
                    lastPlayer1s = player1s;
                    // The infinity option stores -1 in maxPoints instead of a point target.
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
            #endregion

            #region Check for B Button
            // B steps back one screen, to the normal and pro menu, not to the main menu.
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "multiplayerMenu";
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }
            #endregion

            //Then check for Up and Down
            #region Check Down
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    // Same 200 ms rate limit and 0.1 stick threshold as the other menus.
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            #region Check Up
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            //Check for the int
            #region int Check
            if (fMenuSelection > 3.99999f)
            {
                // With three items, the cursor wraps above 3.99999 back to 1, and below 1 up to
                // 3.99999, which truncates to 3.
                fMenuSelection = 1;
            }
            if (fMenuSelection < 1)
            {
                fMenuSelection = 3.99999f;
            }
            #endregion
        }

        /// <summary>
        /// Same layout as the normal and pro menu, with a third row 50 pixels lower at plus 150.
        /// </summary>
        private void DrawMultiplayerScoringMenu()
        {
            //for vertical scale.. scrolling at the factor of lines
            #region int and float Conversion
            lastMenuSelection = menuSelection;
            // With three items, the float runs from 1 to 3.99999, so this cast yields 1, 2 or 3.
            menuSelection = (int)fMenuSelection;
            #endregion

            //Draw the table
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);

            //Draw the headings
            spriteBatch.DrawString(font4, "Scoring", new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString("Scoring").X / 2, tableRect.Top), Color.White);

            if (menuSelection != 1) spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 10 Points").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            if (menuSelection != 2) spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 21 Points").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);
            // Adding 0 to the x position leaves this row centred like the others.
            if (menuSelection != 3) spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play to Infinity").X / 2 + 0, graphics.PreferredBackBufferHeight / 3.5f + 150), Color.White);

            DrawMenuButtons(spriteBatch);

            if (menuSelection == 1)
            {
                // Each highlighted row pairs its enlarged label with a one-line explanation
                // through DrawInfoLabel.
                spriteBatch.DrawString(font5, "First to 10 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 10 Points").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
                DrawInfoLabel(spriteBatch, "First to 10 points wins the game");
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "First to 21 Points", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("First to 21 Points").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
                DrawInfoLabel(spriteBatch, "First to 21 points wins the game");
            }
            if (menuSelection == 3)
            {
                spriteBatch.DrawString(font5, "Play to Infinity", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play to Infinity").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 150 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
                DrawInfoLabel(spriteBatch, "Forget about the points and just play");
            }
        }

        #endregion

        //Ingame Multiplayer Menu
        #region Ingame Multiplayer Menu
        void HandleIngameMultiplayerMenu(GameTime gameTime)
        {
            //First check for A button presses
            #region Check for A Button
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                // Pause menu with Resume, Restart Game and Exit Game. B behaves like Resume.
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    // Resume returns to the mode saved in lastGameMode.
                    gameMode = lastGameMode;

                    if (ballRollSlow.IsPaused)
                    {
                        // The paused ballRollSlow cue is resumed only when the saved mode is not
                        // one of the two serving modes. During serving it stays paused.
                        if (lastGameMode != "p1MultiplayerServing" && lastGameMode != "p2MultiplayerServing")
                            ballRollSlow.Resume();
                    }
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
                if (menuSelection == 2)
                {
                    // Restart zeroes the scores and recentres the players, but keeps maxPoints and
                    // subGameMode, so the new game uses the same settings. Unlike the scoring
                    // menu, it does not set the bodies' Enabled flags.
                    gameMode = "p1MultiplayerServing";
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
                    // Exit goes to the main menu and clears subGameMode to an empty string.
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;
                    subGameMode = "";
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }
            }
            #endregion

            #region Check for B Button
            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                // B is a shortcut for Resume and repeats its steps, including the serving-mode
                // check before resuming the rolling sound.
                gameMode = lastGameMode;

                if (ballRollSlow.IsPaused)
                {
                    if (lastGameMode != "p1MultiplayerServing" && lastGameMode != "p2MultiplayerServing")
                        ballRollSlow.Resume();
                }
                lastPlayer1s = player1s;
                menuSelection = 1;
                fMenuSelection = 1.9f;
            }
            #endregion

            //Then check for Up and Down
            #region Check Down
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    // Cursor movement is rate-limited as in the other menus.
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            #region Check Up
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            //Check for the int
            #region int Check
            if (fMenuSelection > 3.99999f)
            {
                // Three items wrap over 1 to 3.99999.
                fMenuSelection = 1;
            }
            if (fMenuSelection < 1)
            {
                fMenuSelection = 3.99999f;
            }
            #endregion
        }

        /// <summary>
        /// Draws the pause menu with no heading and no info label. The three rows follow the same
        /// plain-then-enlarged pattern.
        /// </summary>
        private void DrawIngameMultiplayerMenu()
        {
            //for vertical scale.. scrolling at the factor of lines
            #region int and float Conversion
            lastMenuSelection = menuSelection;
            // Truncating the float gives the row index, 1 to 3, used by the highlight checks
            // below.
            menuSelection = (int)fMenuSelection;
            #endregion

            //Draw the table
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);

            //Draw the headings
            if (menuSelection != 1) spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Resume").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            if (menuSelection != 2) spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Restart Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);
            if (menuSelection != 3) spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 150), Color.White);

            DrawMenuButtons(spriteBatch);

            // Only the selected row is redrawn enlarged and yellow; the plain copy of that row was
            // skipped above.
            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Resume", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Resume").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Restart Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Restart Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 3)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 150 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
            }
        }

        #endregion

        //Multiplayer Win Menu
        #region Multiplayer Win
        void HandleMultiplayerWinMenu(GameTime gameTime)
        {
            //First check for A button presses
            #region Check for A Button
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                // There is no B handling on this screen, so the only way out is to pick an item
                // with A.
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    // Play Again restarts from player 1 serving with zeroed scores, keeping
                    // maxPoints and subGameMode from the finished match.
                    gameMode = "p1MultiplayerServing";
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                    p1Score = 0;
                    p2Score = 0;
                    CenterPlayer1();
                    CenterPlayer2();
                }
                if (menuSelection == 2)
                {
                    // Exit Game goes to the main menu and clears subGameMode.
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;
                    subGameMode = "";
                    menuSelection = 1;
                    fMenuSelection = 1.9f;
                }

            }
            #endregion

            //Then check for Up and Down
            #region Check Down
            if (player1s.IsButtonDown(Buttons.DPadDown) || player1s.ThumbSticks.Left.Y < -0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    // Cursor movement is rate-limited as in the other menus.
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection++;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            #region Check Up
            if (player1s.IsButtonDown(Buttons.DPadUp) || player1s.ThumbSticks.Left.Y > 0.1)
                if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                {
                    lastMenuChangeTime = gameTime.TotalRealTime;
                    fMenuSelection--;
                    soundBank.PlayCue("ballHitWall1");
                }
            #endregion

            //Check for the int
            #region int Check
            if (fMenuSelection > 2.99999f)
            {
                // Two items wrap over 1 to 2.99999.
                fMenuSelection = 1;
            }
            if (fMenuSelection < 1)
            {
                fMenuSelection = 2.99999f;
            }
            #endregion
        }

        /// <summary>
        /// The heading is the text in whoWon. It is measured every frame, so text of any length
        /// stays centred on the table.
        /// </summary>
        private void DrawMultiplayerWinMenu()
        {
            //for vertical scale.. scrolling at the factor of lines
            #region int and float Conversion
            lastMenuSelection = menuSelection;
            // Truncating the float gives 1 or 2 for the two rows.
            menuSelection = (int)fMenuSelection;
            #endregion

            //Draw the table
            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0f, tableO, SpriteEffects.None, 0);

            //Draw the headings
            spriteBatch.DrawString(font4, whoWon, new Vector2(tableRect.Left + tableRect.Width / 2 - font4.MeasureString(whoWon).X / 2, tableRect.Top), Color.White);

            if (menuSelection != 1) spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 50), Color.White);
            if (menuSelection != 2) spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X / 2, graphics.PreferredBackBufferHeight / 3.5f + 100), Color.White);

            // This screen skips DrawMenuButtons and draws only the A "Select" hint, matching its
            // handler, which has no B action. The icon is at 40% scale, right of centre, below the
            // rows.
            spriteBatch.Draw(controlsButtonA, new Vector2(graphics.PreferredBackBufferWidth / 2 + 100, graphics.PreferredBackBufferHeight / 3.5f + 240), null, Color.White, 0, new Vector2(), 0.4f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font6, "Select", new Vector2(graphics.PreferredBackBufferWidth / 2 + 140, graphics.PreferredBackBufferHeight / 3.5f + 246), Color.White);

            // The selected row is drawn enlarged and yellow, raised 6 pixels like the other menus'
            // highlights.
            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Play Again", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Play Again").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 50 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "Exit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - font5.MeasureString("Exit Game").X * 1.5f / 2, graphics.PreferredBackBufferHeight / 3.5f + 100 - 6), Color.Yellow, 0f, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0f);
            }
        }

        #endregion
    }
}
