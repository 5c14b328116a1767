using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Foosball.Tests
{
    /// <summary>
    /// Starts Game1 as Program does (a fresh launch: nobody signed in, an unpaid trial), then
    /// steps it as the fixed 5 ms time step does, with pad input from the controller stand-in.
    /// Every game runs on one thread, as MonoGame's graphics want. Games are never disposed:
    /// disposing one shuts MonoGame's sound down for the whole process, so each stays held, out
    /// of the finalizer's reach, while the next test starts a game of its own.
    /// </summary>
    public sealed class GameHarness
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly List<Game1> started = new List<Game1>();
        static readonly TimeSpan Step = TimeSpan.FromMilliseconds(5);
        static readonly MethodInfo update = typeof(Game1).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo draw = typeof(Game1).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);
        public Game1 Game { get; private set; }
        TimeSpan total;

        public GameHarness(bool trial = true)
        {
            Guide.IsTrialMode = trial;
            var signedIn = (SignedInGamer[])typeof(SignedInGamerCollection)
                .GetField("signedIn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Gamer.SignedInGamers);
            Array.Clear(signedIn);
            for (var pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
                GamePad.SetState(pad, null);
            Pad(PlayerIndex.One);
            OnGameThread(() =>
            {
                Game = new Game1();
                started.Add(Game);
                Game.RunOneFrame();
            });
            total = ((GameTime)typeof(Game).GetField("_gameTime", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game)).TotalGameTime;
        }

        /// <summary>Sets what a pad reports from now on.</summary>
        public void Pad(PlayerIndex pad, Buttons buttons = 0, float leftTrigger = 0, float rightTrigger = 0, Vector2 leftStick = default, Vector2 rightStick = default)
        {
            GamePad.SetState(pad, new GamePadState(leftStick, rightStick, leftTrigger, rightTrigger, buttons));
        }

        public void Run(int steps)
        {
            OnGameThread(() =>
            {
                for (int i = 0; i < steps; i++)
                {
                    total += Step;
                    var time = new GameTime(total, Step);
                    update.Invoke(Game, new object[] { time });
                    // A lagging fixed-step game draws once for several updates; the last step
                    // always draws, as the menus take their row from Draw.
                    if (i % 4 == 3 || i == steps - 1)
                        draw.Invoke(Game, new object[] { time });
                }
            });
        }

        static GameHarness()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        static void OnGameThread(Action action)
        {
            Exception error = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { action(); }
                catch (TargetInvocationException e) { error = e.InnerException; }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public void RunFor(double milliseconds)
        {
            Run((int)Math.Ceiling(milliseconds / Step.TotalMilliseconds));
        }

        /// <summary>Holds the buttons on pad One for one step, then lets go for one.</summary>
        public void Tap(Buttons buttons, PlayerIndex pad = PlayerIndex.One)
        {
            Pad(pad, buttons);
            Run(1);
            Pad(pad);
            Run(1);
        }

        /// <summary>Moves the menu cursor one row down (the menus repeat every 200 ms).</summary>
        public void Down()
        {
            RunFor(210);
            Pad(PlayerIndex.One, Buttons.DPadDown);
            Run(1);
            Pad(PlayerIndex.One);
            Run(1);
        }

        /// <summary>Runs until the game is in that mode, for at most the given time.</summary>
        public void RunUntil(string mode, double milliseconds)
        {
            for (double waited = 0; Mode != mode && waited < milliseconds; waited += 50)
                RunFor(50);
            Assert.Equal(mode, Mode);
        }

        /// <summary>What the window reports: whether it has the focus.</summary>
        public void Focus(bool active)
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);
            platform.GetType().GetProperty("IsActive").SetValue(platform, active);
        }

        public string Mode
        {
            get { return Get<string>("gameMode"); }
        }

        public T Get<T>(string field)
        {
            return (T)Field(field).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            Field(field).SetValue(Game, value);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(Game1).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
        }

        /// <summary>Serves with the right shoulder, aiming with the left stick.</summary>
        public void Serve(Vector2 aim, PlayerIndex pad = PlayerIndex.One)
        {
            Pad(pad, Buttons.RightShoulder, leftStick: aim);
            Run(1);
            Pad(pad);
        }

        /// <summary>A fresh launch into normal practice, the ball served up the table.</summary>
        public static GameHarness InPractice()
        {
            var h = new GameHarness();
            h.ToMainMenu();
            h.Tap(Buttons.A);
            h.Tap(Buttons.A);
            h.Serve(new Vector2(0.2f, 1));
            return h;
        }

        /// <summary>From a fresh launch past the splash and sign-in to the main menu.</summary>
        public void ToMainMenu()
        {
            Tap(Buttons.A);
            Tap(Buttons.Start);
            Tap(Buttons.Start);
            Assert.Equal("mainMenu", Mode);
        }
    }
}
