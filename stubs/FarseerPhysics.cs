// Replacement for FarseerGames.FarseerPhysics 2.x, which no registry serves: a small 2D
// rigid-body simulator written from this game's calls, with only the members the game uses.
// Bodies with mass and inertia take forces and torques for one step, with linear and rotational
// drag; circle and box geoms follow their body; circle contacts are resolved with restitution,
// friction and BiasFactor position correction.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        internal readonly List<Body> Bodies = new List<Body>();
        internal readonly List<Geom> Geoms = new List<Geom>();
        readonly Vector2 gravity;

        public int MaxContactsToDetect = 1;
        public bool Enabled = true;
        /// <summary>The share of an overlap that is pushed apart each step.</summary>
        public float BiasFactor = 0.8f;

        public PhysicsSimulator(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        /// <summary>
        /// One step: the forces applied since the last step act and are cleared, contacts are
        /// resolved, then the bodies move.
        /// </summary>
        public void Update(float dt)
        {
            if (!Enabled)
                return;

            foreach (Body body in Bodies)
            {
                if (!body.Moves)
                    continue;
                Vector2 force = body.force + gravity * body.Mass - body.LinearDragCoefficient * body.LinearVelocity;
                float torque = body.torque - body.RotationalDragCoefficient * body.AngularVelocity;
                body.LinearVelocity += force / body.Mass * dt;
                body.AngularVelocity += torque / body.MomentOfInertia * dt;
                body.ClearForce();
                body.ClearTorque();
            }

            for (int i = 0; i < Geoms.Count; i++)
            {
                for (int j = i + 1; j < Geoms.Count; j++)
                {
                    Geom a = Geoms[i];
                    Geom b = Geoms[j];
                    // Any value of 1 or more here detects the one contact each pair can give;
                    // Farseer uses MaxContactsToDetect as a cap on the contact points it finds per
                    // pair.
                    if (MaxContactsToDetect < 1 || !a.CollisionResponseEnabled || !b.CollisionResponseEnabled)
                        continue;
                    Vector2 normal, point;
                    float depth;
                    if (Geom.FindContact(a, b, out normal, out point, out depth))
                        Resolve(a, b, normal, point, depth);
                }
            }

            foreach (Body body in Bodies)
            {
                if (!body.Moves)
                    continue;
                body.Position += body.LinearVelocity * dt;
                body.Rotation += body.AngularVelocity * dt;
            }
        }

        /// <summary>An impulse along the normal (from a to b) and a friction impulse at the
        /// contact point, then BiasFactor of the overlap pushed apart.</summary>
        void Resolve(Geom a, Geom b, Vector2 normal, Vector2 point, float depth)
        {
            Body bodyA = a.Body;
            Body bodyB = b.Body;
            float invMassA = bodyA.InverseMassInContacts;
            float invMassB = bodyB.InverseMassInContacts;
            if (invMassA + invMassB == 0)
                return;
            float invInertiaA = bodyA.InverseInertiaInContacts;
            float invInertiaB = bodyB.InverseInertiaInContacts;
            Vector2 rA = point - bodyA.Position;
            Vector2 rB = point - bodyB.Position;

            Vector2 relative = bodyB.VelocityAt(rB) - bodyA.VelocityAt(rA);
            float normalSpeed = Vector2.Dot(relative, normal);
            if (normalSpeed < 0)
            {
                float restitution = (a.RestitutionCoefficient + b.RestitutionCoefficient) / 2;
                float normalImpulse = -(1 + restitution) * normalSpeed
                    / EffectiveInverseMass(invMassA, invMassB, invInertiaA, invInertiaB, rA, rB, normal);
                bodyA.ApplyContactImpulse(-normal * normalImpulse, rA);
                bodyB.ApplyContactImpulse(normal * normalImpulse, rB);

                relative = bodyB.VelocityAt(rB) - bodyA.VelocityAt(rA);
                Vector2 tangent = relative - Vector2.Dot(relative, normal) * normal;
                if (tangent.LengthSquared() > 1e-8f)
                {
                    tangent.Normalize();
                    float friction = (a.FrictionCoefficient + b.FrictionCoefficient) / 2;
                    float tangentImpulse = -Vector2.Dot(relative, tangent)
                        / EffectiveInverseMass(invMassA, invMassB, invInertiaA, invInertiaB, rA, rB, tangent);
                    tangentImpulse = MathHelper.Clamp(tangentImpulse, -friction * normalImpulse, friction * normalImpulse);
                    bodyA.ApplyContactImpulse(-tangent * tangentImpulse, rA);
                    bodyB.ApplyContactImpulse(tangent * tangentImpulse, rB);
                }
            }

            Vector2 push = normal * (BiasFactor * depth / (invMassA + invMassB));
            bodyA.Position -= push * invMassA;
            bodyB.Position += push * invMassB;
        }

        static float EffectiveInverseMass(float invMassA, float invMassB, float invInertiaA, float invInertiaB, Vector2 rA, Vector2 rB, Vector2 direction)
        {
            float crossA = rA.X * direction.Y - rA.Y * direction.X;
            float crossB = rB.X * direction.Y - rB.Y * direction.X;
            return invMassA + invMassB + invInertiaA * crossA * crossA + invInertiaB * crossB * crossB;
        }

        public void Clear()
        {
            Bodies.Clear();
            Geoms.Clear();
        }
    }
}

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Vector2 Position;
        internal float Rotation;
        public Vector2 LinearVelocity;
        internal float AngularVelocity;
        public bool Enabled = true;
        public bool IsStatic;
        /// <summary>False: contacts do not move the body, while ApplyForce still drives it.</summary>
        public bool ReactsToAppliedForce = true;
        internal float Mass;
        public float MomentOfInertia;
        public float LinearDragCoefficient = 0.001f;
        public float RotationalDragCoefficient = 0.001f;
        internal Vector2 force;
        internal float torque;

        internal bool Moves
        {
            get { return Enabled && !IsStatic; }
        }

        internal float InverseMassInContacts
        {
            get { return IsStatic || !ReactsToAppliedForce ? 0 : 1 / Mass; }
        }

        internal float InverseInertiaInContacts
        {
            get { return IsStatic || !ReactsToAppliedForce ? 0 : 1 / MomentOfInertia; }
        }

        internal Vector2 VelocityAt(Vector2 offset)
        {
            return LinearVelocity + new Vector2(-AngularVelocity * offset.Y, AngularVelocity * offset.X);
        }

        internal void ApplyContactImpulse(Vector2 impulse, Vector2 offset)
        {
            LinearVelocity += impulse * InverseMassInContacts;
            AngularVelocity += (offset.X * impulse.Y - offset.Y * impulse.X) * InverseInertiaInContacts;
        }

        public void ApplyForce(Vector2 amount)
        {
            force += amount;
        }

        public void ApplyTorque(float amount)
        {
            torque += amount;
        }

        public void ClearForce()
        {
            force = Vector2.Zero;
        }

        public void ClearTorque()
        {
            torque = 0;
        }

        /// <summary>Contact impulses act at once, so none is ever left pending.</summary>
        public void ClearImpulse()
        {
        }

        /// <summary>Stops the body and drops the forces and torque applied to it.</summary>
        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            AngularVelocity = 0;
            ClearForce();
            ClearTorque();
        }
    }
}

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Geom
    {
        internal readonly Body Body;
        /// <summary>A circle's radius, or 0 for a box.</summary>
        internal readonly float Radius;
        internal readonly Vector2 HalfSize;

        public bool CollisionResponseEnabled = true;
        public float RestitutionCoefficient;
        public float FrictionCoefficient;

        internal Geom(Body body, float radius, Vector2 halfSize)
        {
            Body = body;
            Radius = radius;
            HalfSize = halfSize;
        }

        public Vector2 Position
        {
            get { return Body.Position; }
        }

        public float Rotation
        {
            get { return Body.Rotation; }
        }

        /// <summary>True while the two shapes overlap and both bodies are enabled.</summary>
        public bool Collide(Geom geometry)
        {
            Vector2 normal, point;
            float depth;
            return FindContact(this, geometry, out normal, out point, out depth);
        }

        /// <summary>
        /// The contact of two enabled geoms, at least one a circle: the normal points from a to b.
        /// </summary>
        internal static bool FindContact(Geom a, Geom b, out Vector2 normal, out Vector2 point, out float depth)
        {
            normal = point = Vector2.Zero;
            depth = 0;
            if (!a.Body.Enabled || !b.Body.Enabled)
                return false;
            if (a.Radius > 0 && b.Radius > 0)
            {
                Vector2 between = b.Position - a.Position;
                float distance = between.Length();
                if (distance >= a.Radius + b.Radius)
                    return false;
                normal = distance > 0 ? between / distance : Vector2.UnitY;
                point = a.Position + normal * a.Radius;
                depth = a.Radius + b.Radius - distance;
                return true;
            }
            if (b.Radius > 0)
                return BoxCircle(a, b, out normal, out point, out depth);
            if (a.Radius > 0 && BoxCircle(b, a, out normal, out point, out depth))
            {
                normal = -normal;
                return true;
            }
            // Two boxes never give a contact in this stub, while Farseer collides any two polygon
            // geoms.
            return false;
        }

        /// <summary>The contact of a box with a circle, the normal pointing from the box.</summary>
        static bool BoxCircle(Geom box, Geom circle, out Vector2 normal, out Vector2 point, out float depth)
        {
            Matrix toWorld = Matrix.CreateRotationZ(box.Rotation);
            Vector2 local = Vector2.Transform(circle.Position - box.Position, Matrix.Transpose(toWorld));
            Vector2 closest = Vector2.Clamp(local, -box.HalfSize, box.HalfSize);
            Vector2 localNormal;
            if (closest != local)
            {
                Vector2 outside = local - closest;
                float distance = outside.Length();
                depth = circle.Radius - distance;
                localNormal = outside / distance;
            }
            else
            {
                // The centre is inside the box: leave by the nearest face.
                float toSide = box.HalfSize.X - Math.Abs(local.X);
                float toEnd = box.HalfSize.Y - Math.Abs(local.Y);
                if (toSide < toEnd)
                {
                    localNormal = new Vector2(Math.Sign(local.X) >= 0 ? 1 : -1, 0);
                    closest.X = box.HalfSize.X * localNormal.X;
                    depth = circle.Radius + toSide;
                }
                else
                {
                    localNormal = new Vector2(0, Math.Sign(local.Y) >= 0 ? 1 : -1);
                    closest.Y = box.HalfSize.Y * localNormal.Y;
                    depth = circle.Radius + toEnd;
                }
            }
            normal = Vector2.TransformNormal(localNormal, toWorld);
            point = box.Position + Vector2.Transform(closest, toWorld);
            return depth > 0;
        }
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, int radius, float mass)
        {
            return Add(physicsSimulator, new Body { Mass = mass, MomentOfInertia = mass * radius * radius / 2f });
        }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, int width, int height, float mass)
        {
            return Add(physicsSimulator, new Body { Mass = mass, MomentOfInertia = mass * (width * width + height * height) / 12f });
        }

        static Body Add(PhysicsSimulator physicsSimulator, Body body)
        {
            physicsSimulator.Bodies.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        /// <summary>The last argument (a collision category in the game's calls) changes nothing.</summary>
        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, int radius, int collisionCategory)
        {
            return Add(physicsSimulator, new Geom(body, radius, Vector2.Zero));
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, int width, int height, int collisionCategory)
        {
            return Add(physicsSimulator, new Geom(body, 0, new Vector2(width, height) / 2));
        }

        static Geom Add(PhysicsSimulator physicsSimulator, Geom geom)
        {
            physicsSimulator.Geoms.Add(geom);
            return geom;
        }
    }
}
