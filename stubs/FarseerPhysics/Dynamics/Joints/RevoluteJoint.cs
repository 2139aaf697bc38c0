// Stand-in for Farseer Physics' RevoluteJoint: pins a point of one body to a point of another.
using Microsoft.Xna.Framework;
using static FarseerPhysics.Dynamics.Contacts.Contact;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// Holds an anchor point of B on an anchor point of A; both bodies may turn about it.
    /// </summary>
    public class RevoluteJoint : Joint
    {
        private const float MaxCorrection = 0.2f;

        private readonly Vector2 _localAnchorA, _localAnchorB;
        private Vector2 _impulse, _rA, _rB;

        internal RevoluteJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB)
            : base(bodyA, bodyB)
        {
            _localAnchorA = localAnchorA;
            _localAnchorB = localAnchorB;
        }

        internal override void Prepare(float dt)
        {
            Body a = BodyA, b = BodyB;
            _rA = a.ToWorldVector(_localAnchorA - a.LocalCenter);
            _rB = b.ToWorldVector(_localAnchorB - b.LocalCenter);
            Apply(a, b, _rA, _rB, _impulse);
        }

        internal override void SolveVelocity(float dt)
        {
            Vector2 impulse = Solve(BodyA, BodyB, _rA, _rB, RelativeVelocity(BodyA, BodyB, _rA, _rB));
            _impulse += impulse;
            Apply(BodyA, BodyB, _rA, _rB, impulse);
        }

        internal override void SolvePosition()
        {
            Body a = BodyA, b = BodyB;
            Vector2 rA = a.ToWorldVector(_localAnchorA - a.LocalCenter);
            Vector2 rB = b.ToWorldVector(_localAnchorB - b.LocalCenter);
            Vector2 error = b.Center + rB - a.Center - rA;
            float length = error.Length();
            if (length > MaxCorrection)
            {
                error *= MaxCorrection / length;
            }
            Nudge(a, b, rA, rB, Solve(a, b, rA, rB, error));
        }

        /// <summary>
        /// The impulse that cancels the relative motion v of the two anchor points.
        /// </summary>
        private static Vector2 Solve(Body a, Body b, Vector2 rA, Vector2 rB, Vector2 v)
        {
            float mA = a.InvMass, mB = b.InvMass, iA = a.InvI, iB = b.InvI;
            float k11 = mA + mB + iA * rA.Y * rA.Y + iB * rB.Y * rB.Y;
            float k12 = -iA * rA.X * rA.Y - iB * rB.X * rB.Y;
            float k22 = mA + mB + iA * rA.X * rA.X + iB * rB.X * rB.X;
            float det = k11 * k22 - k12 * k12;
            if (det == 0f)
            {
                return Vector2.Zero;
            }
            return -1f / det * new Vector2(k22 * v.X - k12 * v.Y, k11 * v.Y - k12 * v.X);
        }
    }
}
