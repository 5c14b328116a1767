/*
 * Runs pooled particle effects as drawable game components. Initialize first asks the subclass for
 * its constants, then builds one fixed array of howManyEffects × maxNumParticles particles and
 * queues them all as free. AddParticles takes particles from that queue, Update steps the live
 * ones and gives back each one that turns inactive, and Draw renders the live ones in a single
 * SpriteBatch pass. The array never grows, so a burst that finds the queue empty is cut short and
 * no particle is allocated. The three subclasses differ only in the constants they set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Foosball
{
    /// <summary>
    /// A pool of particles, large enough for the given number of effects at once, that the game
    /// updates and draws as a component. AddParticles starts one effect; each system's constants
    /// set how it looks.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        readonly Game1 game;
        readonly int howManyEffects;
        /// <summary>
        /// Sized once in Initialize; Update and Draw walk the whole array and skip inactive
        /// entries.
        /// </summary>
        Particle[] particles;
        /// <summary>
        /// Holds the particles that are inactive and not handed out; Update queues a particle only
        /// on its change from active to inactive, so no entry is queued twice.
        /// </summary>
        readonly Queue<Particle> freeParticles = new Queue<Particle>();
        Texture2D texture;
        /// <summary>
        /// The texture's centre, so each sprite rotates and scales about the particle's position.
        /// </summary>
        Vector2 origin;

        // Set by each system in InitializeConstants.
        protected string textureFilename;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        // Acceleration along the direction of travel: below zero slows a particle down.
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        /// <summary>
        /// Smoke keeps this default; the spark and burst systems switch to Additive, so overlapping
        /// particles brighten.
        /// </summary>
        protected BlendState blendState = BlendState.NonPremultiplied;

        protected ParticleSystem(Game1 game, int howManyEffects)
            : base(game)
        {
            this.game = game;
            this.howManyEffects = howManyEffects;
        }

        protected abstract void InitializeConstants();

        public override void Initialize()
        {
            InitializeConstants();
            // Needs maxNumParticles from InitializeConstants; for example, 3 effects of sparks (at
            // most 10 each) give a pool of 30.
            particles = new Particle[howManyEffects * maxNumParticles];
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
            // The base Initialize of a drawable component loads content, and LoadContent reads
            // textureFilename, so the constants must already be set at this point.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = Game.Content.Load<Texture2D>(textureFilename);
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            base.LoadContent();
        }

        /// <summary>Starts one effect at that point, with as many particles as are free.</summary>
        public void AddParticles(Vector2 where)
        {
            // Random.Next excludes its upper bound, hence the +1: sparks draw from 5 to 10
            // inclusive.
            int count = Game1.Random.Next(minNumParticles, maxNumParticles + 1);
            for (int i = 0; i < count && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                // One random angle per particle sets both velocity and acceleration along the same
                // line, so a negative acceleration works against the particle's own motion.
                float angle = (float)(Game1.Random.NextDouble() * MathHelper.TwoPi);
                Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                p.Initialize(where,
                    direction * Game1.RandomBetween(minInitialSpeed, maxInitialSpeed),
                    direction * Game1.RandomBetween(minAcceleration, maxAcceleration),
                    Game1.RandomBetween(minLifetime, maxLifetime),
                    Game1.RandomBetween(minScale, maxScale),
                    Game1.RandomBetween(minRotationSpeed, maxRotationSpeed));
            }
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Checking Active before and after the step returns a particle to the queue only on
            // the frame it turns inactive.
            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;
                p.Update(dt);
                if (!p.Active)
                    freeParticles.Enqueue(p);
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Opens its own batch on the game's shared SpriteBatch, so this must run while no
            // other Begin on it is still open.
            game.SpriteBatch.Begin(SpriteSortMode.Deferred, blendState);
            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;
                // Fades in and out over the lifetime, strongest halfway, and grows a quarter.
                float age = p.TimeSinceStart / p.Lifetime;
                // Worked values: age 0.25 gives alpha 0.75 and scale 0.8125 × Scale; age 0.5 gives
                // alpha 1; ages 0 and 1 give alpha 0.
                float alpha = 4 * age * (1 - age);
                float scale = p.Scale * (0.75f + 0.25f * age);
                game.SpriteBatch.Draw(texture, p.Position, null, Color.White * alpha, p.Rotation, origin, scale, SpriteEffects.None, 0f);
            }
            game.SpriteBatch.End();
            base.Draw(gameTime);
        }
    }

    /// <summary>Short, fast sparks where the ball hits a wall.</summary>
    public class WallHitParticleSystem : ParticleSystem
    {
        public WallHitParticleSystem(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = @"Images\spark";
            minNumParticles = 5;
            maxNumParticles = 10;
            minInitialSpeed = 100;
            maxInitialSpeed = 250;
            // Both bounds are negative, so every spark gets an acceleration against its direction
            // of travel.
            minAcceleration = -400;
            maxAcceleration = -200;
            minRotationSpeed = -MathHelper.Pi;
            maxRotationSpeed = MathHelper.Pi;
            minLifetime = 0.2f;
            maxLifetime = 0.4f;
            minScale = 0.2f;
            maxScale = 0.4f;
            blendState = BlendState.Additive;
        }
    }

    /// <summary>A bigger burst at the goal.</summary>
    public class PlayerHitParticleSystem : ParticleSystem
    {
        public PlayerHitParticleSystem(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = @"Images\explosion";
            // Up to 30 particles per burst, so this pool holds howManyEffects × 30.
            minNumParticles = 20;
            maxNumParticles = 30;
            minInitialSpeed = 40;
            maxInitialSpeed = 160;
            minAcceleration = -60;
            maxAcceleration = -20;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
            minLifetime = 0.5f;
            maxLifetime = 1.0f;
            minScale = 0.3f;
            maxScale = 1.0f;
            blendState = BlendState.Additive;
        }
    }

    /// <summary>Slow smoke behind a fast ball, that grows and fades.</summary>
    public class SmokeTrailParticleSystem : ParticleSystem
    {
        public SmokeTrailParticleSystem(Game1 game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = @"Images\smoke";
            minNumParticles = 1;
            maxNumParticles = 2;
            minInitialSpeed = 5;
            maxInitialSpeed = 20;
            // Both bounds are zero, so smoke particles get no acceleration.
            minAcceleration = 0;
            maxAcceleration = 0;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
            minLifetime = 0.4f;
            maxLifetime = 0.6f;
            minScale = 0.3f;
            maxScale = 0.6f;
        }
    }
}
