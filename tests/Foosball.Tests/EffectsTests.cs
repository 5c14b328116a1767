/*
 * Runs the game in practice mode and checks the particle effects by counting live particles, read
 * by reflection from each pool's private array.
 */
using System.Linq;
using System.Reflection;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Foosball.Tests
{
    public class EffectsTests
    {
        static Particle[] Live(GameHarness h, string system)
        {
            // Reads the private particle array, since ParticleSystem exposes no count of live
            // particles.
            var particles = (Particle[])typeof(ParticleSystem).GetField("particles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(h.Get<ParticleSystem>(system));
            return particles.Where(p => p.Active).ToArray();
        }

        [Fact]
        public void AWallHitThrowsSparksAtTheBallThatDieOut()
        {
            var h = GameHarness.InPractice();
            Rectangle table = h.Get<Rectangle>("tableRect");
            Body ball = h.Get<Body>("ballBody");
            ball.ResetDynamics();
            ball.Position = new Vector2(table.Center.X, table.Top + 30);
            ball.LinearVelocity = new Vector2(0, -40);
            Assert.Empty(Live(h, "wallHitFX"));
            h.RunFor(200);
            Particle[] sparks = Live(h, "wallHitFX");
            Assert.NotEmpty(sparks);
            Assert.All(sparks, p => Assert.InRange(Vector2.Distance(p.Position, new Vector2(table.Center.X, table.Top + 10)), 0, 60));
            // Sparks live 0.2 to 0.4 s, so after this further run none should remain.
            h.RunFor(1000);
            Assert.Empty(Live(h, "wallHitFX"));
        }

        [Fact]
        public void AFastBallTrailsSmokeAndAGoalBursts()
        {
            var h = GameHarness.InPractice();
            Assert.NotEmpty(Live(h, "smokeTrail"));
            Rectangle table = h.Get<Rectangle>("tableRect");
            Body ball = h.Get<Body>("ballBody");
            ball.ResetDynamics();
            ball.Position = new Vector2(table.Left + 15, table.Center.Y);
            ball.LinearVelocity = new Vector2(-100, 0);
            h.RunFor(300);
            // A ball moving left near the left edge ends in that goal, which scores for player
            // two.
            Assert.Equal(1, h.Get<int>("p2Score"));
            // One burst gives at most 30 particles, so 40 or more needs more than one burst.
            Assert.True(Live(h, "playerHitFX").Length >= 40);
        }
    }
}
