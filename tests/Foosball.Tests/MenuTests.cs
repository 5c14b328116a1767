/*
 * Drives Game1 through its menus with a fresh GameHarness per test, pressing buttons on pad One
 * and reading private fields by name: the mode string, the splash colour, the selected row and the
 * table texture. Each test starts on the splash screen. ToMainMenu takes it past the splash and
 * the sign-in before any main-menu steps.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Foosball.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Reads the base Game class's private _shouldExit flag by reflection; the tests take true
        /// as the game having chosen to quit.
        /// </summary>
        static bool Quitting(GameHarness h)
        {
            return (bool)typeof(Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(h.Game);
        }

        [Fact]
        public void SplashFadesInAndOutThenShowsTheStartMenu()
        {
            var h = new GameHarness();
            Assert.Equal("splashScreen", h.Mode);
            // RunFor(2000) is 400 steps of 5 ms. The red channel is checked at 2 s (mid-way,
            // 120–135), at 6 s (full 255) and at 8.5 s (mid-way again on the way down), and the
            // start menu must be up by 9.1 s.
            h.RunFor(2000);
            Assert.InRange(h.Get<Color>("splashColor").R, 120, 135);
            h.RunFor(4000);
            Assert.Equal(255, h.Get<Color>("splashColor").R);
            h.RunFor(2500);
            Assert.InRange(h.Get<Color>("splashColor").R, 120, 135);
            h.RunFor(600);
            Assert.Equal("startMenu", h.Mode);
        }

        [Fact]
        public void APressSkipsTheSplash()
        {
            var h = new GameHarness();
            // A at 500 ms, long before the fade ends, must leave the splash at once.
            h.RunFor(500);
            h.Tap(Buttons.A);
            Assert.Equal("startMenu", h.Mode);
        }

        [Fact]
        public void StartSignsInFirstThenOpensTheMainMenu()
        {
            var h = new GameHarness();
            h.Tap(Buttons.A);
            // The first Start only signs pad One in and the mode stays startMenu; only the second
            // Start opens the main menu.
            h.Tap(Buttons.Start);
            Assert.Equal("startMenu", h.Mode);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            h.Tap(Buttons.Start);
            Assert.Equal("mainMenu", h.Mode);
        }

        [Fact]
        public void StartMenuExitScreenReturnsOnNoAndQuitsOnYes()
        {
            var h = new GameHarness();
            h.Tap(Buttons.A);
            h.Tap(Buttons.B);
            Assert.Equal("startMenuExit", h.Mode);
            // One Down reaches the exit screen's second row, where A returns. A right after B then
            // quits, so the exit screen opens with its first row selected.
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("startMenu", h.Mode);
            h.Tap(Buttons.B);
            Assert.False(Quitting(h));
            h.Tap(Buttons.A);
            Assert.True(Quitting(h));
        }

        [Fact]
        public void MainMenuOpensEachRowAndLocksTwoPlayerInTheTrial()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            // Row 1 opens practice and row 2 single player. Row 3 stays on the main menu while the
            // trial is on, and Y leaves both the trial and the cursor on row 3.
            h.Tap(Buttons.A);
            Assert.Equal("practiceMenu", h.Mode);
            h.Tap(Buttons.B);
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerMenu", h.Mode);
            h.Tap(Buttons.B);
            h.Down();
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("mainMenu", h.Mode);
            h.Tap(Buttons.Y);
            Assert.True(Guide.IsTrialMode);
            Assert.Equal(3, h.Get<int>("menuSelection"));
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("CPUMenu", h.Mode);
        }

        [Fact]
        public void MainMenuExitScreenReturnsOnNoAndBAndQuitsOnYes()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            // Four Downs from row 1 reach row 5, the exit row.
            for (int row = 1; row < 5; row++)
                h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("mainMenuExit", h.Mode);
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("mainMenu", h.Mode);
            // On the main menu B opens the exit screen, and on the exit screen B closes it.
            h.Tap(Buttons.B);
            Assert.Equal("mainMenuExit", h.Mode);
            h.Tap(Buttons.B);
            Assert.Equal("mainMenu", h.Mode);
            h.Tap(Buttons.B);
            h.Tap(Buttons.A);
            Assert.True(Quitting(h));
        }

        [Fact]
        public void DPadStepsThroughTheFourteenSurfacesAndWraps()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            var first = h.Get<Texture2D>("tableTexture");
            // Waiting 210 ms before each tap gets past the 200 ms menu repeat, so every tap
            // counts. Left from the first surface wraps to colorMode 14, the bubble texture; Right
            // goes back to the first, and Right again gives wood2.
            h.RunFor(210);
            h.Tap(Buttons.DPadLeft);
            Assert.Equal(14, h.Get<int>("colorMode"));
            Assert.Same(h.Get<Texture2D>("bubble"), h.Get<Texture2D>("tableTexture"));
            h.RunFor(210);
            h.Tap(Buttons.DPadRight);
            Assert.Same(first, h.Get<Texture2D>("tableTexture"));
            h.RunFor(210);
            h.Tap(Buttons.DPadRight);
            Assert.Same(h.Get<Texture2D>("wood2"), h.Get<Texture2D>("tableTexture"));
        }
    }
}
