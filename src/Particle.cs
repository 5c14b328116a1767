using Microsoft.Xna.Framework;


using Foosball.DrawingSystem;
namespace Foosball
{
    /// <summary>
    /// A particle is reused by calling Initialize again rather than being recreated; it moves,
    /// turns and ages only when Update is called.
    /// </summary>
    public class Particle
    {
        /// <summary>
	    /// The current position of this particle
	    /// </summary>
	    public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;

        float lifetime;
        /// <summary>
	    /// The total number of seconds this particle will be active
	    /// </summary>
	    public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        float timeSinceStart;
        /// <summary>
	    /// How many seconds this particle has been alive
	    /// </summary>
	    public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        float scale = 1f;
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        float rotation = 0f;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        float rotationSpeed = 0f;
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// If the TimeSinceStart is less than the Lifetime the particle
        /// is active
        /// </summary>
        public bool Active
        {
            get
            {
                // A lifetime of zero or less makes a freshly initialised particle inactive at
                // once.
                return TimeSinceStart < Lifetime;
            }
        }
            	
        /// <summary>
        /// This helper function sets up a new particle.
        /// </summary>
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float rotationSpeed)
        {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;

            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;

            // Resetting the age is what makes a reused particle active again.
            TimeSinceStart = 0.0f;

            // Each particle starts at a random angle so a group of them does not all face the same
            // way.
            Rotation = Game1.RandomBetween(0.0f, MathHelper.TwoPi);
        }

        /// <summary>
        /// Updates this particle
        /// </summary>
        /// <param name="dt">Delta time</param>
        public void Update(float dt)
        {
            // Velocity is updated before position, so the acceleration of this step already
            // affects this step's movement.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;

            TimeSinceStart += dt;
        }
    }
}
