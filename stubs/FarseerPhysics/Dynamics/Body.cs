// Stand-in for Farseer Physics' Body: a rigid body with fixtures, mass, velocity and collision events.
using System;
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// A rigid body. Position is the body origin in world coordinates; the centre of mass sits at
    /// LocalCenter in body coordinates. A new body is static and is added to its world at once.
    /// </summary>
    public class Body : IDisposable
    {
        private BodyType _bodyType = BodyType.Static;
        private Vector2 _position;
        private float _rotation;
        private float _cos = 1f, _sin;
        private Vector2 _localCenter;
        private bool _customMass, _customCenter;
        private float _givenMass;
        private Vector2 _givenCenter;

        internal World World;
        internal readonly List<Joint> Joints = new List<Joint>();
        internal Vector2 Center;           // centre of mass in world coordinates
        internal Vector2 LinVel;           // velocity of the centre of mass
        internal float AngVel;
        internal float MassValue = 1f, InertiaValue = 1f;
        internal float InvMass, InvI;      // zero unless dynamic
        internal float RestTime;           // how long the body has hardly moved

        public Body(World world)
        {
            FixtureList = new List<Fixture>();
            world.AddBody(this);
            ResetMass();
        }

        public event OnCollisionEventHandler OnCollision;

        public event OnSeparationEventHandler OnSeparation;

        public List<Fixture> FixtureList { get; private set; }

        public object UserData { get; set; }

        public BodyType BodyType
        {
            get { return _bodyType; }
            set
            {
                _bodyType = value;
                if (value == BodyType.Static)
                {
                    LinVel = Vector2.Zero;
                    AngVel = 0f;
                }
                UpdateInverseMass();
            }
        }

        /// <summary>
        /// The body origin in world coordinates. Setting it moves the body there at once.
        /// </summary>
        public Vector2 Position
        {
            get { return _position; }
            set
            {
                _position = value;
                Center = _position + Rotate(_localCenter, _cos, _sin);
            }
        }

        /// <summary>
        /// The body angle in radians; positive turns +X toward +Y. Setting it turns the body about
        /// its origin at once.
        /// </summary>
        public float Rotation
        {
            get { return _rotation; }
            set
            {
                SetRotation(value);
                Center = _position + Rotate(_localCenter, _cos, _sin);
            }
        }

        public float AngularVelocity
        {
            get { return AngVel; }
            set { if (_bodyType == BodyType.Dynamic) AngVel = value; }
        }

        /// <summary>
        /// Overrides the mass worked out from the fixtures' densities; the rotational inertia is
        /// scaled by the same factor.
        /// </summary>
        public float Mass
        {
            set
            {
                _customMass = true;
                _givenMass = value;
                ResetMass();
            }
        }

        /// <summary>
        /// The centre of mass in body coordinates; overrides the one worked out from the fixtures.
        /// </summary>
        public Vector2 LocalCenter
        {
            get { return _localCenter; }
            set
            {
                _customCenter = true;
                _givenCenter = value;
                ResetMass();
            }
        }

        /// <summary>
        /// Sets the friction of every fixture on the body.
        /// </summary>
        public float Friction
        {
            set { foreach (Fixture f in FixtureList) f.Friction = value; }
        }

        /// <summary>
        /// Sets the restitution of every fixture on the body.
        /// </summary>
        public float Restitution
        {
            set { foreach (Fixture f in FixtureList) f.Restitution = value; }
        }

        /// <summary>
        /// Sets the collision categories of every fixture on the body.
        /// </summary>
        public Category CollisionCategories
        {
            set { foreach (Fixture f in FixtureList) f.CollisionCategories = value; }
        }

        /// <summary>
        /// Sets the collision mask of every fixture on the body.
        /// </summary>
        public Category CollidesWith
        {
            set { foreach (Fixture f in FixtureList) f.CollidesWith = value; }
        }

        /// <summary>
        /// Adds a fixture with a copy of the shape and updates the mass from its density.
        /// </summary>
        public Fixture CreateFixture(Shape shape)
        {
            Fixture f = new Fixture(this, shape);
            FixtureList.Add(f);
            ResetMass();
            return f;
        }

        /// <summary>
        /// Changes the velocity as an impulse at the centre of mass would.
        /// </summary>
        public void ApplyLinearImpulse(Vector2 impulse)
        {
            LinVel += InvMass * impulse;
        }

        public void ApplyAngularImpulse(float impulse)
        {
            AngVel += InvI * impulse;
        }

        /// <summary>
        /// Removes the body, its contacts and its joints from the world.
        /// </summary>
        public void Dispose()
        {
            if (World != null)
            {
                World.RemoveBody(this);
            }
        }

        internal bool IsDynamic
        {
            get { return _bodyType == BodyType.Dynamic; }
        }

        /// <summary>
        /// Calls the body's collision handlers; false if any of them returns false.
        /// </summary>
        internal bool RaiseCollision(Fixture own, Fixture other, Contacts.Contact contact)
        {
            bool result = true;
            if (OnCollision != null)
            {
                foreach (OnCollisionEventHandler h in OnCollision.GetInvocationList())
                {
                    result &= h(own, other, contact);
                }
            }
            return result;
        }

        internal void RaiseSeparation(Fixture own, Fixture other)
        {
            OnSeparation?.Invoke(own, other);
        }

        /// <summary>
        /// Moves the centre of mass and angle by a time step and derives the origin from them.
        /// </summary>
        internal void Integrate(float dt)
        {
            Center += dt * LinVel;
            SetRotation(_rotation + dt * AngVel);
            _position = Center - Rotate(_localCenter, _cos, _sin);
        }

        /// <summary>
        /// Shifts the centre of mass and turns about it (position correction).
        /// </summary>
        internal void Move(Vector2 shift, float turn)
        {
            if (_bodyType != BodyType.Dynamic)
            {
                return;
            }
            Center += shift;
            SetRotation(_rotation + turn);
            _position = Center - Rotate(_localCenter, _cos, _sin);
        }

        internal Vector2 ToLocalVector(Vector2 world)
        {
            return Rotate(world, _cos, -_sin);
        }

        internal Vector2 ToWorldVector(Vector2 local)
        {
            return Rotate(local, _cos, _sin);
        }

        internal Vector2 ToLocalPoint(Vector2 world)
        {
            Vector2 d = world - _position;
            return Rotate(d, _cos, -_sin);
        }

        internal static Vector2 Rotate(Vector2 v, float c, float s)
        {
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }

        private void SetRotation(float angle)
        {
            _rotation = angle;
            _cos = (float)Math.Cos(angle);
            _sin = (float)Math.Sin(angle);
        }

        /// <summary>
        /// Works out mass, centre and inertia from the fixtures, then applies a given mass
        /// (scaling inertia) and a given centre (parallel-axis shift). The origin stays put.
        /// </summary>
        private void ResetMass()
        {
            float mass = 0f, inertia = 0f;
            Vector2 center = Vector2.Zero;
            foreach (Fixture f in FixtureList)
            {
                f.Shape.ComputeMass(out float m, out Vector2 c, out float i);
                mass += m;
                center += m * c;
                inertia += i;
            }
            if (mass > 0f)
            {
                center /= mass;
                inertia -= mass * center.LengthSquared();
            }
            else
            {
                mass = 1f;
                inertia = 0f;
            }
            if (_customCenter)
            {
                inertia += mass * (_givenCenter - center).LengthSquared();
                center = _givenCenter;
            }
            if (_customMass && _givenMass > 0f)
            {
                inertia *= _givenMass / mass;
                mass = _givenMass;
            }
            if (inertia <= 0f)
            {
                inertia = 0.5f * mass;
            }
            MassValue = mass;
            InertiaValue = inertia;
            _localCenter = center;
            Center = _position + Rotate(_localCenter, _cos, _sin);
            UpdateInverseMass();
        }

        private void UpdateInverseMass()
        {
            bool dynamic = _bodyType == BodyType.Dynamic;
            InvMass = dynamic ? 1f / MassValue : 0f;
            InvI = dynamic ? 1f / InertiaValue : 0f;
        }
    }
}
