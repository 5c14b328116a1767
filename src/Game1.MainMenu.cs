using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Media;
using System.Threading;


namespace Foosball
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Realtime Menu

        private void HandleStartMenuExit(GameTime gameTime)
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState gs = GamePad.GetState(i);

                if (gs.Buttons.A == ButtonState.Pressed)
                {
                    if (menuSelection == 1)
                    {
                        soundBank.PlayCue("goalMedium2");
                        Thread.Sleep(1300);
                        this.Exit();
                        break;
                    }

                    if (menuSelection == 2)
                    {
                        gameMode = "startMenu";

                        menuSelection = 1;
                        fMenuSelection = 1.9f;
                    }

                }

                if (gs.IsButtonDown(Buttons.DPadDown) || gs.ThumbSticks.Left.Y < -0.1f)
                {
                    if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                    {
                        lastMenuChangeTime = gameTime.TotalRealTime;
                        fMenuSelection++;
                        soundBank.PlayCue("ballHitWall1");
                    }

                }

                if (gs.IsButtonDown(Buttons.DPadUp) || gs.ThumbSticks.Left.Y > 0.1f)
                {
                    if (gameTime.TotalRealTime - lastMenuChangeTime > new TimeSpan(0, 0, 0, 0, 200))
                    {
                        lastMenuChangeTime = gameTime.TotalRealTime;
                        fMenuSelection--;
                        soundBank.PlayCue("ballHitWall1");
                    }

                }
            }

                if (fMenuSelection > 2.9999f)
                {
                    fMenuSelection = 1;
                }

                if (fMenuSelection < 1)
                {
                    fMenuSelection = 2.9999f;
                }
        }

        private void DrawStartMenuExit()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);

            spriteBatch.DrawString(font4, "Exit Game?", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Exit Game?").X / 2) + 4, tableRect.Top + 4), Color.Black);
            spriteBatch.DrawString(font4, "Exit Game?", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Exit Game?").X / 2), tableRect.Top), Color.White);

            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Yes", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Yes").X / 2), graphics.PreferredBackBufferHeight / 4f + 90), Color.White);

            }

            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "No", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("No").X / 2), graphics.PreferredBackBufferHeight / 4f + 130), Color.White);

            }

            spriteBatch.Draw(controlsButtonA, new Vector2(tableRect.Left + 5, tableRect.Bottom + 5), null, Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font6, "Select", new Vector2(tableRect.Left + 33, tableRect.Bottom + 6), Color.White);

            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Yes", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Yes").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 90 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Quits the game");

            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "No", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("No").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 130 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Returns to main menu");

            }
        }

        private void HandleMainMenu(GameTime gameTime)
        {
            if (player1s.IsButtonDown(Buttons.Y) && lastPlayer1s.IsButtonUp(Buttons.Y) && menuSelection == 3 && IsTrialMode)
            {
#if !XBOX360
                SignedInGamer p1 = Gamer.SignedInGamers[player1i];
                if (p1 != null)
                {
                    Guide.ShowMarketplace(player1i);
                }
#endif
            }

            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    gameMode = "practiceMenu";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                }

                if (menuSelection == 2)
                {
                    gameMode = "singleplayerMenu";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                }

                if (menuSelection == 3 && !IsTrialMode)
                {
                    gameMode = "multiplayerStartMenu";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                }

                if (menuSelection == 4)
                {
                    gameMode = "CPUMenu";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                }

                if (menuSelection == 5)
                {
                    gameMode = "mainMenuExit";
                }
            }

            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "mainMenuExit";
                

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

            if (fMenuSelection > 5.9999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1)
            {
                fMenuSelection = 5.9999f;
            }
        }

        private void DrawMainMenu()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);

            spriteBatch.DrawString(font4, "Foosball For Two", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Foosball For Two").X / 2) + 4, tableRect.Top + 4), Color.Black);
            spriteBatch.DrawString(font4, "Foosball For Two", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Foosball For Two").X / 2), tableRect.Top), Color.White);

            if (IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    spriteBatch.DrawString(font5, "Practice Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Practice Mode").X / 2), graphics.PreferredBackBufferHeight / 4f + 40), Color.White);

                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "Single Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Single Player").X / 2), graphics.PreferredBackBufferHeight / 4f + 80), Color.White);

                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "2 Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("2 Player").X / 2), graphics.PreferredBackBufferHeight / 4f + 120), new Color(255, 255, 255, 75));

                }
                if (menuSelection != 4)
                {
                    spriteBatch.DrawString(font5, "CPU Battle!", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("CPU Battle!").X / 2), graphics.PreferredBackBufferHeight / 4f + 160), Color.White);

                }

                if (menuSelection != 5)
                {
                    spriteBatch.DrawString(font5, "Quit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Quit Game").X / 2), graphics.PreferredBackBufferHeight / 4f + 200), Color.White);

                }
            }

            if (!IsTrialMode)
            {
                if (menuSelection != 1)
                {
                    spriteBatch.DrawString(font5, "Practice Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Practice Mode").X / 2), graphics.PreferredBackBufferHeight / 4f + 40), Color.White);

                }

                if (menuSelection != 2)
                {
                    spriteBatch.DrawString(font5, "Single Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Single Player").X / 2), graphics.PreferredBackBufferHeight / 4f + 80), Color.White);

                }

                if (menuSelection != 3)
                {
                    spriteBatch.DrawString(font5, "2 Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("2 Player").X / 2), graphics.PreferredBackBufferHeight / 4f + 120), Color.White);

                }
                if (menuSelection != 4)
                {
                    spriteBatch.DrawString(font5, "CPU Battle!", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("CPU Battle!").X / 2), graphics.PreferredBackBufferHeight / 4f + 160), Color.White);

                }

                if (menuSelection != 5)
                {
                    spriteBatch.DrawString(font5, "Quit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Quit Game").X / 2), graphics.PreferredBackBufferHeight / 4f + 200), Color.White);

                }
            }
            DrawMenuButtons(spriteBatch);

            if (!IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    spriteBatch.DrawString(font5, "Practice Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Practice Mode").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 40 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Play by yourself to practice your moves");

                }
                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "Single Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Single Player").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 80 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Battle the CPU in various modes");
                }

                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "2 Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("2 Player").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 120 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Challenge a friend for combat");
                }
                if (menuSelection == 4)
                {
                    spriteBatch.DrawString(font5, "CPU Battle!", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("CPU Battle!").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 160 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Watch the CPU players destroy each other!");
                }
                if (menuSelection == 5)
                {
                    spriteBatch.DrawString(font5, "Quit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Quit Game").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 200 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);

                }
            }

            if (IsTrialMode)
            {
                if (menuSelection == 1)
                {
                    spriteBatch.DrawString(font5, "Practice Mode", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Practice Mode").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 40 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Play by yourself to practice your moves");

                }
                if (menuSelection == 2)
                {
                    spriteBatch.DrawString(font5, "Single Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Single Player").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 80 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Battle the CPU in various modes");
                }

                if (menuSelection == 3)
                {
                    spriteBatch.DrawString(font5, "2 Player", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("2 Player").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 120 - 6), new Color(255, 255, 0, 100), 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Available in the full version!  Press X to buy now.");
                }
                if (menuSelection == 4)
                {
                    spriteBatch.DrawString(font5, "CPU Battle!", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("CPU Battle!").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 160 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                    DrawInfoLabel(spriteBatch, "Watch the CPU players destroy each other!");
                }
                if (menuSelection == 5)
                {
                    spriteBatch.DrawString(font5, "Quit Game", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Quit Game").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 200 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);

                }
            }
        }

        private void HandleMainMenuExit(GameTime gameTime)
        {
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");

                if (menuSelection == 1)
                {
                    soundBank.PlayCue("goalMedium2");
                    Thread.Sleep(1300);
                    this.Exit();
                }

                if (menuSelection == 2)
                {
                    gameMode = "mainMenu";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                }

            }

            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "mainMenu";
                lastPlayer1s = player1s;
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

            if (fMenuSelection > 2.9999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1)
            {
                fMenuSelection = 2.9999f;
            }
        }

        private void DrawMainMenuExit()
        {
            lastMenuSelection = menuSelection;
            menuSelection = (int)fMenuSelection;

            spriteBatch.Draw(tableTexture, tableRect, null, new Color(tableColor.R, tableColor.G, tableColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);
            spriteBatch.Draw(tableLines, tableRect, null, new Color(lineColor.R, lineColor.G, lineColor.B, (byte)50), 0, tableO, SpriteEffects.None, 0);

            spriteBatch.DrawString(font4, "Exit Game?", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Exit Game?").X / 2) + 4, tableRect.Top + 4), Color.Black);
            spriteBatch.DrawString(font4, "Exit Game?", new Vector2(tableRect.Left + (tableRect.Width / 2) - (font4.MeasureString("Exit Game?").X / 2), tableRect.Top), Color.White);

            if (menuSelection != 1)
            {
                spriteBatch.DrawString(font5, "Yes", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Yes").X / 2), graphics.PreferredBackBufferHeight / 4f + 90), Color.White);

            }

            if (menuSelection != 2)
            {
                spriteBatch.DrawString(font5, "No", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("No").X / 2), graphics.PreferredBackBufferHeight / 4f + 130), Color.White);

            }

            DrawMenuButtons(spriteBatch);

            if (menuSelection == 1)
            {
                spriteBatch.DrawString(font5, "Yes", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("Yes").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 90 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Quits the game");

            }
            if (menuSelection == 2)
            {
                spriteBatch.DrawString(font5, "No", new Vector2(graphics.PreferredBackBufferWidth / 2 - (font5.MeasureString("No").X * 1.5f / 2), graphics.PreferredBackBufferHeight / 4f + 130 - 6), Color.Yellow, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
                DrawInfoLabel(spriteBatch, "Returns to main menu");

            }
        }


        private void HandlePracticeMenu(GameTime gameTime)
        {
            if (player1s.IsButtonDown(Buttons.A) && lastPlayer1s.IsButtonUp(Buttons.A))
            {
                soundBank.PlayCue("playerHit1");
                if (menuSelection == 1)
                {
                    lastGameMode = "p1PracticeServing";
                    gameMode = "p1PracticeServing";
                    subGameMode = "normalPractice";
                    lastPlayer1s = player1s;
                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    p1Score = 0;
                    p2Score = 0;

                    CenterPlayer1();
                    CenterPlayer2();

                    menuSelection = 1;
                    fMenuSelection = 1.9F;

                    r3ABody.Enabled = false;
                    r3BBody.Enabled = false;
                    r4ABody.Enabled = false;
                    r4BBody.Enabled = false;
                    r4CBody.Enabled = false;

                }

                if (menuSelection == 2)
                {
                    gameMode = "p1PracticeServing";
                    lastGameMode = "p1PracticeServing";
                    subGameMode = "proPractice";
                    lastPlayer1s = player1s;

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    p1Score = 0;
                    p2Score = 0;

                    CenterPlayer1();
                    CenterPlayer2();

                    menuSelection = 1;
                    fMenuSelection = 1.9f;

                    r3ABody.Enabled = false;
                    r3BBody.Enabled = false;
                    r4ABody.Enabled = false;
                    r4BBody.Enabled = false;
                    r4CBody.Enabled = false;

                }

            }

            if (player1s.IsButtonDown(Buttons.B) && lastPlayer1s.IsButtonUp(Buttons.B))
            {
                soundBank.PlayCue("goalMedium2");
                gameMode = "mainMenu";
                lastPlayer1s = player1s;

                menuSelection = 1;
                fMenuSelection = 1.9f;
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

            if (fMenuSelection > 2.99999f)
            {
                fMenuSelection = 1;
            }

            if (fMenuSelection < 1)
            {
                fMenuSelection = 2.99999f;
            }
        }
        #endregion

        
    }
}
