/*
 * Plays whole matches through GameHarness: menus lead into practice, single-player, two-player and
 * computer-only games. The tests then move the Farseer ball body directly (ResetDynamics,
 * Position, LinearVelocity) to stage rolls, shots and goals, and watch mode strings, scores, hit
 * counts and rod bodies. SinglePlayer and GameHarness.InPractice build the usual start states.
 * ShootAt followed by 300 ms of play stands for one goal. Setting a score to 9 before a goal makes
 * that goal the winning one at maxPoints 10.
 */
using System.Reflection;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Foosball.Tests
{
    public class PlayTests
    {
        static Body Ball(GameHarness h)
        {
            return h.Get<Body>("ballBody");
        }

        /// <summary>Sends the ball from just in front of a goal mouth into that goal.</summary>
        static void ShootAt(GameHarness h, bool leftGoal)
        {
            Rectangle table = h.Get<Rectangle>("tableRect");
            Body ball = Ball(h);
            // Clears the motion left from play, so only the velocity set below moves the ball.
            ball.ResetDynamics();
            // In the goal mouth, behind the raised keeper rods.
            ball.Position = new Vector2(leftGoal ? table.Left : table.Right, table.Center.Y);
            // Positive x is toward the right goal; a right-goal shot scores for player 1 and a
            // left-goal shot for player 2.
            ball.LinearVelocity = new Vector2(leftGoal ? -100 : 100, 0);
        }

        /// <summary>Rolls the ball slowly at a man from 60 units to its right.</summary>
        static void RollAt(Body ball, Body rod)
        {
            // Clears earlier motion so that every roll starts the same way.
            ball.ResetDynamics();
            ball.Position = rod.Position + new Vector2(60, 0);
            ball.LinearVelocity = new Vector2(-60, 0);
        }

        /// <summary>The pad goes in play: the game pauses with the rolling sound; the pad comes
        /// back and B resumes the play it left.</summary>
        static void PadGoesAndComesBack(GameHarness h, PlayerIndex pad, string pauseMenu)
        {
            string playing = h.Mode;
            // A default GamePadState stands for a pad that is gone; Pad(pad) below brings it back
            // with nothing held.
            GamePad.SetState(pad, new GamePadState());
            h.Run(1);
            Assert.Equal(pauseMenu, h.Mode);
            Assert.True(h.Get<Cue>("ballRollSlow").IsPaused, "the rolling sound pauses");
            h.Pad(pad);
            // B must put the game back in the exact mode it was in before the pad went.
            h.Tap(Buttons.B);
            Assert.Equal(playing, h.Mode);
        }

        /// <summary>Main menu, Single Player, Pro, Easy, 10 points.</summary>
        static GameHarness SinglePlayer()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            // Row 2 of the main menu; then row 2 of the single-player menu, and one A each on the
            // next two menus.
            h.Down();
            h.Tap(Buttons.A);
            h.Down();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            Assert.Equal("p1SingleplayerServing", h.Mode);
            return h;
        }

        [Fact]
        public void PracticeServesScoresAndPausesOnStart()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            Assert.Equal("p1PracticeServing", h.Mode);
            Assert.Equal("normalPractice", h.Get<string>("subGameMode"));
            // The aim has a positive x, so the ball must leave to the right.
            h.Serve(new Vector2(1, 0.3f));
            Assert.Equal("inPracticeGame", h.Mode);
            Assert.True(Ball(h).LinearVelocity.X > 0);
            h.RunFor(1000);
            // Off the right wall and back along the table into the left goal.
            Assert.Equal(1, h.Get<int>("p2Score"));
            Assert.Equal("p1PracticeServing", h.Mode);
            // Start pauses from the serving state, and A returns to that same state.
            h.Tap(Buttons.Start);
            Assert.Equal("ingamePracticeMenu", h.Mode);
            h.Tap(Buttons.A);
            Assert.Equal("p1PracticeServing", h.Mode);
        }

        [Fact]
        public void PlayPausesWhenThePadGoesOrTheWindowLosesFocusAndResumes()
        {
            var h = GameHarness.InPractice();
            PadGoesAndComesBack(h, PlayerIndex.One, "ingamePracticeMenu");
            // One step without focus is enough to pause. The pause menu stays up after the focus
            // returns, so A is still needed to resume.
            h.Focus(false);
            h.Run(1);
            h.Focus(true);
            Assert.Equal("ingamePracticeMenu", h.Mode);
            h.Tap(Buttons.A);
            Assert.Equal("inPracticeGame", h.Mode);
        }

        [Fact]
        public void AResumesRowTwoRestartsAndRowThreeLeavesThePracticePauseMenu()
        {
            var h = GameHarness.InPractice();
            // A non-zero score shows that the restart row resets it.
            h.Set("p1Score", 3);
            h.Tap(Buttons.Start);
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("p1PracticeServing", h.Mode);
            Assert.Equal(0, h.Get<int>("p1Score"));
            h.Tap(Buttons.Start);
            h.Down();
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("mainMenu", h.Mode);
        }

        [Fact]
        public void ARaisedRodLetsTheBallPassAndALoweredOneSendsItBack()
        {
            var h = GameHarness.InPractice();
            h.RunFor(300);
            Body rod = h.Get<Body>("r2BBody");
            Body ball = Ball(h);

            RollAt(ball, rod);
            h.RunFor(300);
            Assert.True(ball.Position.X < rod.Position.X - 20, "the ball passes the raised rod");

            // With the right trigger held the rod stops the ball; 300 ms lets it settle before the
            // second roll.
            h.Pad(PlayerIndex.One, rightTrigger: 1);
            h.RunFor(300);
            RollAt(ball, rod);
            h.RunFor(300);
            Assert.True(ball.LinearVelocity.X > 0, "the lowered rod sends the ball back");
            Assert.True(ball.Position.X > rod.Position.X);
        }

        [Fact]
        public void ASlowBallIsPushedOnAfterTheServe()
        {
            var h = GameHarness.InPractice();
            Rectangle table = h.Get<Rectangle>("tableRect");
            Body ball = Ball(h);
            ball.ResetDynamics();
            ball.Position = new Vector2(table.Right - 100, table.Center.Y);
            // A ball at rest near the right end gains leftward speed within two steps.
            h.Run(2);
            Assert.True(ball.LinearVelocity.X < 0, "a stopped ball is pushed left at once");
            // A ball that is only slowly moving, 5 units/s along y, is left alone for a while: its
            // x speed is still 0 to three decimals after two steps.
            ball.LinearVelocity = new Vector2(0, 5);
            h.Run(2);
            Assert.Equal(0, ball.LinearVelocity.X, 3);
            h.RunFor(2000);
            Assert.True(ball.LinearVelocity.X < 0, "a dawdling ball is pushed left two seconds after the serve");
        }

        [Fact]
        public void SinglePlayerLocksTheTrialRowsAndPlaysAgainstTheComputer()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            h.Down();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerMenu", h.Mode);
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerCPUMenu", h.Mode);
            // In the trial, row 2 of this menu is locked: A leaves the mode unchanged.
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerCPUMenu", h.Mode);
            h.Down();
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerScoringMenu", h.Mode);
            // The same trial lock on row 2 of the scoring menu.
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("singleplayerScoringMenu", h.Mode);
            h.Down();
            h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("p1SingleplayerServing", h.Mode);
            Assert.Equal(10, h.Get<int>("maxPoints"));

            // Taken before the serve. The rod must have moved within 200 ms, which shows the
            // computer drives r3B.
            Vector2 computerRod = h.Get<Body>("r3BBody").Position;
            h.Serve(new Vector2(1, 0.3f));
            Assert.Equal("inSingleplayerGame", h.Mode);
            h.RunFor(200);
            Assert.NotEqual(computerRod, h.Get<Body>("r3BBody").Position);
            PadGoesAndComesBack(h, PlayerIndex.One, "ingameSingleplayerMenu");
            h.Tap(Buttons.Start);
            Assert.Equal("ingameSingleplayerMenu", h.Mode);
            h.Tap(Buttons.B);
            Assert.Equal("inSingleplayerGame", h.Mode);
        }

        [Fact]
        public void AFreshRodHitOutsidePracticeCountsOnce()
        {
            var h = SinglePlayer();
            h.Serve(new Vector2(0.2f, 1));
            h.Pad(PlayerIndex.One, rightTrigger: 1);
            h.RunFor(300);
            Body rod = h.Get<Body>("r2BBody");
            Body ball = Ball(h);
            RollAt(ball, rod);
            // Steps 5 ms at a time, for up to 1000 ms, until the count first changes. The count
            // must then be exactly one higher, so a single contact adds a single hit.
            int hits = h.Get<int>("ballHits");
            for (int waited = 0; h.Get<int>("ballHits") == hits && waited < 1000; waited += 5)
                h.Run(1);
            Assert.Equal(hits + 1, h.Get<int>("ballHits"));
        }

        /// <summary>How far the computer's rod 3 travels in 300 ms toward a still ball, in a
        /// normal single-player game (the trial lifted) at the given difficulty row.</summary>
        static float ComputerRodTravel(int difficultyRow)
        {
            // With the trial off, every difficulty row can be chosen; the rows start at 1.
            var h = new GameHarness(trial: false);
            h.ToMainMenu();
            h.Down();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            for (int row = 1; row < difficultyRow; row++)
                h.Down();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            Assert.Equal("normalSingleplayer", h.Get<string>("subGameMode"));
            h.Serve(new Vector2(0.2f, 1));
            Rectangle table = h.Get<Rectangle>("tableRect");
            Body rod = h.Get<Body>("r3ABody");
            Body ball = Ball(h);
            ball.ResetDynamics();
            // Places the still ball 10 units past the table's first third and 80 units below the
            // rod, so the rod has to travel along y to reach it.
            ball.Position = new Vector2(table.Left + table.Width / 3 + 10, rod.Position.Y + 80);
            float start = rod.Position.Y;
            h.RunFor(300);
            return System.Math.Abs(rod.Position.Y - start);
        }

        [Fact]
        public void TheComputerTracksTheBallFasterAsTheNormalDifficultyRises()
        {
            float easy = ComputerRodTravel(1);
            // Rows 1 and 3 are compared: the easy rod must move at all, and less than the hard
            // one.
            float hard = ComputerRodTravel(3);
            Assert.True(easy > 0 && easy < hard, $"easy {easy}, hard {hard}");
        }

        [Fact]
        public void AGoalInEachPocketScoresThatSideAndHandsTheServeOver()
        {
            var h = SinglePlayer();
            h.Serve(new Vector2(0.2f, 1));
            ShootAt(h, leftGoal: false);
            h.RunFor(300);
            Assert.Equal(1, h.Get<int>("p1Score"));
            Assert.Equal("p2SingleplayerServing", h.Mode);
            // Checks every 50 ms, for up to 4.1 s, until the computer's serve has put the game
            // back in play.
            h.RunUntil("inSingleplayerGame", 4100);
            ShootAt(h, leftGoal: true);
            h.RunFor(300);
            Assert.Equal(1, h.Get<int>("p2Score"));
            Assert.Equal("p1SingleplayerServing", h.Mode);
        }

        [Fact]
        public void TheGameEndsAtMaxPointsAndPlayAgainStartsAfresh()
        {
            var h = SinglePlayer();
            h.Serve(new Vector2(0.2f, 1));
            h.Set("p1Score", 9);
            ShootAt(h, leftGoal: false);
            h.RunFor(300);
            Assert.Equal("singleplayerWinMenu", h.Mode);
            Assert.Equal("Player 1 Wins!", h.Get<string>("whoWon"));
            h.Tap(Buttons.A);
            Assert.Equal("p1SingleplayerServing", h.Mode);
            Assert.Equal(0, h.Get<int>("p1Score"));
        }

        [Fact]
        public void TwoPlayersJoinServeAndPlayToTheWinMenu()
        {
            var h = new GameHarness(trial: false);
            h.ToMainMenu();
            h.Down();
            h.Down();
            h.Tap(Buttons.A);
            // Connects pad Two with nothing held, so that its Start press counts as joining.
            h.Pad(PlayerIndex.Two);
            h.Tap(Buttons.Start, PlayerIndex.Two);
            Assert.Equal("multiplayerMenu", h.Mode);
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            Assert.Equal("p1MultiplayerServing", h.Mode);
            h.Serve(new Vector2(0.2f, 1));
            Assert.Equal("inMultiplayerGame", h.Mode);
            ShootAt(h, leftGoal: false);
            h.RunFor(300);
            Assert.Equal("p2MultiplayerServing", h.Mode);
            // After player 1 scores, pad Two has the serve, and its shoulder button serves.
            h.Serve(new Vector2(0.2f, 1), PlayerIndex.Two);
            Assert.Equal("inMultiplayerGame", h.Mode);
            PadGoesAndComesBack(h, PlayerIndex.Two, "ingameMultiplayerMenu");
            h.Tap(Buttons.Start);
            Assert.Equal("ingameMultiplayerMenu", h.Mode);
            h.Tap(Buttons.A);
            // After A resumes play, 9 points plus one left-goal shot reach maxPoints, so player 2
            // wins.
            h.Set("p2Score", 9);
            ShootAt(h, leftGoal: true);
            h.RunFor(300);
            Assert.Equal("multiplayerWinMenu", h.Mode);
            Assert.Equal("Player 2 Wins!", h.Get<string>("whoWon"));
        }

        [Fact]
        public void TheComputerPlaysBothSidesOfACpuBattleToItsWinMenu()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            for (int row = 1; row < 4; row++)
                h.Down();
            h.Tap(Buttons.A);
            Assert.Equal("CPUMenu", h.Mode);
            h.Tap(Buttons.A);
            Assert.Equal("normalCPU", h.Get<string>("subGameMode"));
            Assert.Equal(10, h.Get<int>("maxPoints"));
            h.RunUntil("inCPUGame", 4100);
            // Lets the computer play both rods, checking every 100 ms for up to 15 s, until the
            // ball is hit.
            for (int waited = 0; h.Get<int>("ballHits") == 0 && waited < 15000; waited += 100)
                h.RunFor(100);
            Assert.True(h.Get<int>("ballHits") > 0, "the rods play the ball");
            h.Tap(Buttons.Start);
            Assert.Equal("ingameCPUMenu", h.Mode);
            h.Tap(Buttons.A);
            h.RunUntil("inCPUGame", 4100);
            // The shot is set up only after play resumes, so the goal lands in a live game.
            h.Set("p1Score", 9);
            ShootAt(h, leftGoal: false);
            h.RunFor(300);
            Assert.Equal("CPUWinMenu", h.Mode);
            Assert.Equal("Player 1 Wins!", h.Get<string>("whoWon"));
        }
    }
}
