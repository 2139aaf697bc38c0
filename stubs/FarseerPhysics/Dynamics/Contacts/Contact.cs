// Stand-in for Farseer Physics' Contact: a touching pair of fixtures and its sequential-impulse solver.
using System;
using FarseerPhysics.Collision;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>
    /// Two fixtures that touch. It lives from the step they start touching until the step they
    /// separate; a contact refused by an OnCollision handler stays unsolved for that time.
    /// </summary>
    public class Contact
    {
        private const float Baumgarte = 0.2f;
        private const float Slop = 0.005f;
        private const float MaxCorrection = 0.2f;
        private const float BounceThreshold = 1f;

        private struct SolverPoint
        {
            public Vector2 RA, RB;
            public Vector2 LocalA, LocalB;   // the surface points in each body's coordinates
            public float Separation;
            public int Id;
            public float NormalImpulse, TangentImpulse;
            public float NormalMass, TangentMass, Target;
        }

        private readonly SolverPoint[] _points = new SolverPoint[2];
        private int _count;
        private Vector2 _normal, _localNormal;
        private float _friction, _restitution;

        internal readonly Fixture FixtureA, FixtureB;
        internal bool Enabled = true;
        internal int Stamp;

        internal Contact(Fixture a, Fixture b)
        {
            FixtureA = a;
            FixtureB = b;
        }

        /// <summary>
        /// Takes a fresh manifold, keeping the impulses of points with the same id for warm
        /// starting.
        /// </summary>
        internal void SetManifold(ManifoldPoint[] points, int count, Vector2 normal)
        {
            Body a = FixtureA.Body, b = FixtureB.Body;
            SolverPoint old0 = _points[0], old1 = _points[1];
            int oldCount = _count;
            for (int i = 0; i < count; i++)
            {
                SolverPoint p = new SolverPoint
                {
                    RA = points[i].Point - a.Center,
                    RB = points[i].Point - b.Center,
                    Separation = points[i].Separation,
                    Id = points[i].Id,
                    LocalA = a.ToLocalPoint(points[i].Point - 0.5f * points[i].Separation * normal),
                    LocalB = b.ToLocalPoint(points[i].Point + 0.5f * points[i].Separation * normal),
                };
                for (int j = 0; j < oldCount; j++)
                {
                    SolverPoint old = j == 0 ? old0 : old1;
                    if (old.Id == p.Id)
                    {
                        p.NormalImpulse = old.NormalImpulse;
                        p.TangentImpulse = old.TangentImpulse;
                    }
                }
                _points[i] = p;
            }
            _count = count;
            _normal = normal;
            _localNormal = a.ToLocalVector(normal);
        }

        /// <summary>
        /// Computes effective masses and velocity targets, then applies last step's impulses scaled
        /// by ratio (this step's length over the last one's).
        /// </summary>
        internal void Prepare(float dt, float ratio)
        {
            Body a = FixtureA.Body, b = FixtureB.Body;
            _friction = (float)Math.Sqrt(FixtureA.Friction * FixtureB.Friction);
            _restitution = Math.Max(FixtureA.Restitution, FixtureB.Restitution);
            Vector2 n = _normal, t = new Vector2(-n.Y, n.X);
            for (int i = 0; i < _count; i++)
            {
                ref SolverPoint p = ref _points[i];
                float rnA = Cross(p.RA, n), rnB = Cross(p.RB, n);
                float rtA = Cross(p.RA, t), rtB = Cross(p.RB, t);
                float kn = a.InvMass + b.InvMass + a.InvI * rnA * rnA + b.InvI * rnB * rnB;
                float kt = a.InvMass + b.InvMass + a.InvI * rtA * rtA + b.InvI * rtB * rtB;
                p.NormalMass = kn > 0f ? 1f / kn : 0f;
                p.TangentMass = kt > 0f ? 1f / kt : 0f;
                // A gap may close within this step; overlap is removed by SolvePosition.
                p.Target = p.Separation > 0f ? -p.Separation / dt : 0f;
                float vn = Vector2.Dot(RelativeVelocity(a, b, p.RA, p.RB), n);
                if (vn < -BounceThreshold && _restitution > 0f)
                {
                    p.Target = Math.Max(p.Target, -_restitution * vn);
                }
                p.NormalImpulse *= ratio;
                p.TangentImpulse *= ratio;
                Apply(a, b, p.RA, p.RB, p.NormalImpulse * n + p.TangentImpulse * t);
            }
        }

        internal void SolveVelocity()
        {
            Body a = FixtureA.Body, b = FixtureB.Body;
            Vector2 n = _normal, t = new Vector2(-n.Y, n.X);
            for (int i = 0; i < _count; i++)
            {
                ref SolverPoint p = ref _points[i];
                float vt = Vector2.Dot(RelativeVelocity(a, b, p.RA, p.RB), t);
                float maxFriction = _friction * p.NormalImpulse;
                float newT = MathHelper.Clamp(p.TangentImpulse - p.TangentMass * vt, -maxFriction, maxFriction);
                Apply(a, b, p.RA, p.RB, (newT - p.TangentImpulse) * t);
                p.TangentImpulse = newT;
            }
            for (int i = 0; i < _count; i++)
            {
                ref SolverPoint p = ref _points[i];
                float vn = Vector2.Dot(RelativeVelocity(a, b, p.RA, p.RB), n);
                float newN = Math.Max(p.NormalImpulse + p.NormalMass * (p.Target - vn), 0f);
                Apply(a, b, p.RA, p.RB, (newN - p.NormalImpulse) * n);
                p.NormalImpulse = newN;
            }
        }

        /// <summary>
        /// Moves the bodies apart to remove a part of the overlap left after the step.
        /// </summary>
        internal void SolvePosition()
        {
            Body a = FixtureA.Body, b = FixtureB.Body;
            for (int i = 0; i < _count; i++)
            {
                Vector2 n = a.ToWorldVector(_localNormal);
                Vector2 pA = a.Position + a.ToWorldVector(_points[i].LocalA);
                Vector2 pB = b.Position + b.ToWorldVector(_points[i].LocalB);
                float sep = Vector2.Dot(pB - pA, n);
                Vector2 rA = pA - a.Center, rB = pB - b.Center;
                float rnA = Cross(rA, n), rnB = Cross(rB, n);
                float k = a.InvMass + b.InvMass + a.InvI * rnA * rnA + b.InvI * rnB * rnB;
                float c = MathHelper.Clamp(Baumgarte * (sep + Slop), -MaxCorrection, 0f);
                if (k > 0f && c < 0f)
                {
                    Nudge(a, b, rA, rB, -c / k * n);
                }
            }
        }

        /// <summary>
        /// Applies a position correction to b at rB and its opposite to a at rA.
        /// </summary>
        internal static void Nudge(Body a, Body b, Vector2 rA, Vector2 rB, Vector2 impulse)
        {
            a.Move(-a.InvMass * impulse, -a.InvI * Cross(rA, impulse));
            b.Move(b.InvMass * impulse, b.InvI * Cross(rB, impulse));
        }

        internal static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        /// <summary>
        /// Velocity of b's point at rB relative to a's point at rA.
        /// </summary>
        internal static Vector2 RelativeVelocity(Body a, Body b, Vector2 rA, Vector2 rB)
        {
            return b.LinVel + new Vector2(-b.AngVel * rB.Y, b.AngVel * rB.X)
                 - a.LinVel - new Vector2(-a.AngVel * rA.Y, a.AngVel * rA.X);
        }

        /// <summary>
        /// Applies impulse to b at rB and its opposite to a at rA.
        /// </summary>
        internal static void Apply(Body a, Body b, Vector2 rA, Vector2 rB, Vector2 impulse)
        {
            a.LinVel -= a.InvMass * impulse;
            a.AngVel -= a.InvI * Cross(rA, impulse);
            b.LinVel += b.InvMass * impulse;
            b.AngVel += b.InvI * Cross(rB, impulse);
        }
    }
}
