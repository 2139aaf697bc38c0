// Stand-in for Farseer Physics' World: holds bodies and joints and advances the simulation.
using System;
using System.Collections.Generic;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// The simulation. Step integrates gravity, finds contacts (sort and sweep on X, then exact
    /// tests), raises collision callbacks, solves joints and contacts with sequential impulses
    /// (revolute joints all at once) and moves the bodies.
    /// </summary>
    public class World
    {
        private const float MaxStep = 1f / 30f;
        private const float SubStep = 1f / 60f;
        private const int VelocityIterations = 8;
        private const int PositionIterations = 3;
        private const float MaxTranslation = 2f;
        private const float MaxRotation = MathHelper.PiOver2;
        private const float RestSpeed = 0.01f;
        private const float RestTurn = 2f * MathHelper.Pi / 180f;
        private const float RestDelay = 0.5f;

        private readonly List<Body> _bodies = new List<Body>();
        private readonly List<Joint> _joints = new List<Joint>();
        private readonly Dictionary<long, Contact> _contacts = new Dictionary<long, Contact>();
        private readonly List<Fixture> _proxies = new List<Fixture>();
        private readonly List<Contact> _events = new List<Contact>();
        private readonly List<Contact> _active = new List<Contact>();
        private readonly List<Joint> _activeJoints = new List<Joint>();
        private readonly List<RevoluteJoint> _pins = new List<RevoluteJoint>();
        private readonly ManifoldPoint[] _manifold = new ManifoldPoint[2];
        private int _stamp;
        private float _lastDt;

        public World(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }

        public void AddJoint(Joint joint)
        {
            _joints.Add(joint);
            joint.BodyA.Joints.Add(joint);
            joint.BodyB.Joints.Add(joint);
        }

        /// <summary>
        /// Removes every body and joint.
        /// </summary>
        public void Clear()
        {
            foreach (Body b in _bodies.ToArray())
            {
                RemoveBody(b);
            }
            _joints.Clear();
            _contacts.Clear();
        }

        /// <summary>
        /// Advances the simulation; long frames are cut to 1/30 s and run in sub-steps of at most
        /// 1/60 s.
        /// </summary>
        public void Step(float seconds)
        {
            seconds = Math.Min(seconds, MaxStep);
            if (seconds <= 0f)
            {
                return;
            }
            int steps = (int)Math.Ceiling(seconds / SubStep - 0.001f);
            for (int i = 0; i < steps; i++)
            {
                SolveStep(seconds / steps);
            }
        }

        internal void AddBody(Body body)
        {
            body.World = this;
            _bodies.Add(body);
        }

        internal void RemoveBody(Body body)
        {
            _bodies.Remove(body);
            body.World = null;
            foreach (Joint j in body.Joints.ToArray())
            {
                _joints.Remove(j);
                j.BodyA.Joints.Remove(j);
                j.BodyB.Joints.Remove(j);
            }
            List<long> dead = new List<long>();
            foreach (KeyValuePair<long, Contact> pair in _contacts)
            {
                if (pair.Value.FixtureA.Body == body || pair.Value.FixtureB.Body == body)
                {
                    dead.Add(pair.Key);
                }
            }
            foreach (long key in dead)
            {
                _contacts.Remove(key);
            }
        }

        private void SolveStep(float dt)
        {
            UpdateContacts();

            foreach (Body b in _bodies)
            {
                if (b.IsDynamic)
                {
                    b.LinVel += dt * Gravity;
                }
            }

            // Callbacks may have removed bodies or changed their types: solve only what is left.
            _active.Clear();
            foreach (Contact c in _contacts.Values)
            {
                Body a = c.FixtureA.Body, b = c.FixtureB.Body;
                if (c.Enabled && a.World == this && b.World == this && (a.IsDynamic || b.IsDynamic))
                {
                    _active.Add(c);
                }
            }
            List<Joint> joints = _activeJoints;
            joints.Clear();
            _pins.Clear();
            foreach (Joint j in _joints)
            {
                if (j.Enabled && j.BodyA.World == this && j.BodyB.World == this)
                {
                    joints.Add(j);
                    if (j is RevoluteJoint pin)
                    {
                        _pins.Add(pin);
                    }
                }
            }

            // Impulses kept from the last step are forces times its length: rescale them when the
            // frame time changes, or a short step after a long one gets kicked.
            float ratio = _lastDt > 0f ? dt / _lastDt : 1f;
            _lastDt = dt;
            foreach (Joint j in joints)
            {
                j.Prepare(dt, ratio);
            }
            foreach (Contact c in _active)
            {
                c.Prepare(dt, ratio);
            }
            for (int it = 0; it < VelocityIterations; it++)
            {
                RevoluteJoint.SolveAll(_pins);
                foreach (Joint j in joints)
                {
                    j.SolveVelocity(dt);
                }
                foreach (Contact c in _active)
                {
                    c.SolveVelocity();
                }
            }

            foreach (Body b in _bodies)
            {
                if (!b.IsDynamic)
                {
                    continue;
                }
                // Limit the motion per step so a blow-up cannot tunnel bodies across the level.
                float move = b.LinVel.Length() * dt;
                if (move > MaxTranslation)
                {
                    b.LinVel *= MaxTranslation / move;
                }
                if (Math.Abs(b.AngVel * dt) > MaxRotation)
                {
                    b.AngVel = Math.Sign(b.AngVel) * MaxRotation / dt;
                }
                b.Integrate(dt);
            }

            for (int it = 0; it < PositionIterations; it++)
            {
                foreach (Joint j in joints)
                {
                    j.SolvePosition();
                }
                foreach (Contact c in _active)
                {
                    c.SolvePosition();
                }
            }

            // As Farseer puts resting bodies to sleep: a body that has hardly moved for half a
            // second stops dead, so it reads exactly zero velocity rather than solver noise of
            // either sign (the cars test the sign of a wheel's spin before they drive).
            foreach (Body b in _bodies)
            {
                if (b.LinVel.LengthSquared() > RestSpeed * RestSpeed || Math.Abs(b.AngVel) > RestTurn)
                {
                    b.RestTime = 0f;
                }
                else if ((b.RestTime += dt) >= RestDelay)
                {
                    b.LinVel = Vector2.Zero;
                    b.AngVel = 0f;
                }
            }
        }

        /// <summary>
        /// Finds the touching fixture pairs for the current positions, keeps their contacts and
        /// raises OnCollision for new pairs and OnSeparation for pairs that stopped touching.
        /// </summary>
        private void UpdateContacts()
        {
            _stamp++;
            _proxies.Clear();
            foreach (Body b in _bodies)
            {
                foreach (Fixture f in b.FixtureList)
                {
                    f.Synchronize();
                    _proxies.Add(f);
                }
            }
            _proxies.Sort((p, q) => p.MinX.CompareTo(q.MinX));

            _events.Clear();
            for (int i = 0; i < _proxies.Count; i++)
            {
                Fixture fa = _proxies[i];
                float reach = fa.MaxX + Narrowphase.Margin;
                for (int j = i + 1; j < _proxies.Count && _proxies[j].MinX <= reach; j++)
                {
                    Fixture fb = _proxies[j];
                    if (fb.MinY > fa.MaxY + Narrowphase.Margin || fb.MaxY + Narrowphase.Margin < fa.MinY || !ShouldCollide(fa, fb))
                    {
                        continue;
                    }
                    // Order the pair by id so the same pair always gets the same contact.
                    Fixture x = fa.Id < fb.Id ? fa : fb, y = fa.Id < fb.Id ? fb : fa;
                    int count = Narrowphase.Collide(x, y, _manifold, out Vector2 normal);
                    long key = ((long)x.Id << 32) | (uint)y.Id;
                    _contacts.TryGetValue(key, out Contact c);
                    if (count > 0)
                    {
                        if (c == null)
                        {
                            c = new Contact(x, y);
                            _contacts.Add(key, c);
                            _events.Add(c);
                        }
                        c.Stamp = _stamp;
                        c.SetManifold(_manifold, count, normal);
                    }
                }
            }

            List<long> ended = null;
            foreach (KeyValuePair<long, Contact> pair in _contacts)
            {
                if (pair.Value.Stamp != _stamp)
                {
                    (ended ??= new List<long>()).Add(pair.Key);
                }
            }
            if (ended != null)
            {
                foreach (long key in ended)
                {
                    if (!_contacts.Remove(key, out Contact c))
                    {
                        continue;
                    }
                    c.FixtureA.Body.RaiseSeparation(c.FixtureA, c.FixtureB);
                    c.FixtureB.Body.RaiseSeparation(c.FixtureB, c.FixtureA);
                }
            }

            // Handlers may dispose bodies: a pair whose body has left the world is skipped.
            foreach (Contact c in _events.ToArray())
            {
                Body a = c.FixtureA.Body, b = c.FixtureB.Body;
                if (a.World == this && b.World == this)
                {
                    c.Enabled = a.RaiseCollision(c.FixtureA, c.FixtureB, c);
                }
                if (a.World == this && b.World == this)
                {
                    c.Enabled &= b.RaiseCollision(c.FixtureB, c.FixtureA, c);
                }
            }
        }

        private static bool ShouldCollide(Fixture a, Fixture b)
        {
            Body ba = a.Body, bb = b.Body;
            if (ba == bb || (!ba.IsDynamic && !bb.IsDynamic))
            {
                return false;
            }
            if ((a.CollisionCategories & b.CollidesWith) == 0 || (b.CollisionCategories & a.CollidesWith) == 0)
            {
                return false;
            }
            foreach (Joint j in ba.Joints)
            {
                if (j.BodyA == bb || j.BodyB == bb)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
