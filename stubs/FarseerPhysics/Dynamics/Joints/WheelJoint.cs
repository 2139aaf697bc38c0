// Stand-in for Farseer Physics' WheelJoint: a wheel on a sprung suspension axis with a motor.
using Microsoft.Xna.Framework;
using static FarseerPhysics.Dynamics.Contacts.Contact;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// Keeps B's anchor on a line through A's anchor along an axis fixed in A. Along the axis B is
    /// held by a spring (Frequency in Hz, DampingRatio); across it the constraint is rigid. B turns
    /// freely, or is driven toward MotorSpeed relative to A (positive turns +X toward +Y, which
    /// rolls a wheel on the ground below it toward +X) with at most MaxMotorTorque.
    /// </summary>
    public class WheelJoint : Joint
    {
        private const float MaxCorrection = 0.2f;

        private readonly Vector2 _localAnchorA, _localAnchorB, _localAxis;
        private float _perpImpulse, _springImpulse, _motorImpulse;
        private float _perpMass, _springMass, _motorMass, _springBias, _gamma;
        private Vector2 _axis, _perp, _rA, _rB;
        private float _sAx, _sBx, _sAy, _sBy;

        /// <param name="anchor">Anchor point, in world coordinates when useWorldCoordinates is
        /// true, otherwise in B's coordinates.</param>
        /// <param name="axis">Suspension axis in world coordinates, taken as fixed in A.</param>
        public WheelJoint(Body bodyA, Body bodyB, Vector2 anchor, Vector2 axis, bool useWorldCoordinates)
            : base(bodyA, bodyB)
        {
            Vector2 world = useWorldCoordinates ? anchor : bodyB.Position + bodyB.ToWorldVector(anchor);
            _localAnchorA = bodyA.ToLocalPoint(world);
            _localAnchorB = bodyB.ToLocalPoint(world);
            _localAxis = bodyA.ToLocalPoint(bodyA.Position + Vector2.Normalize(axis));
            Frequency = 2f;
            DampingRatio = 0.7f;
        }

        public bool MotorEnabled { get; set; }

        /// <summary>
        /// Target spin of B relative to A in radians per second.
        /// </summary>
        public float MotorSpeed { get; set; }

        public float MaxMotorTorque { get; set; }

        public float Frequency { get; set; }

        public float DampingRatio { get; set; }

        internal override void Prepare(float dt, float ratio)
        {
            Body a = BodyA, b = BodyB;
            _rA = a.ToWorldVector(_localAnchorA - a.LocalCenter);
            _rB = b.ToWorldVector(_localAnchorB - b.LocalCenter);
            Vector2 d = b.Center + _rB - a.Center - _rA;
            _axis = a.ToWorldVector(_localAxis);
            _perp = new Vector2(-_axis.Y, _axis.X);
            float mA = a.InvMass, mB = b.InvMass, iA = a.InvI, iB = b.InvI;

            _sAy = Cross(d + _rA, _perp);
            _sBy = Cross(_rB, _perp);
            float k = mA + mB + iA * _sAy * _sAy + iB * _sBy * _sBy;
            _perpMass = k > 0f ? 1f / k : 0f;

            _sAx = Cross(d + _rA, _axis);
            _sBx = Cross(_rB, _axis);
            k = mA + mB + iA * _sAx * _sAx + iB * _sBx * _sBx;
            _springMass = 0f;
            _gamma = 0f;
            _springBias = 0f;
            if (Frequency > 0f && k > 0f)
            {
                // Soft constraint: the spring and damper become a compliance (gamma) and a bias.
                float m = 1f / k, omega = MathHelper.TwoPi * Frequency;
                float damping = 2f * m * DampingRatio * omega, stiffness = m * omega * omega;
                _gamma = dt * (damping + dt * stiffness);
                _gamma = _gamma > 0f ? 1f / _gamma : 0f;
                _springBias = Vector2.Dot(d, _axis) * dt * stiffness * _gamma;
                _springMass = 1f / (k + _gamma);
            }
            else
            {
                _springImpulse = 0f;
            }

            k = iA + iB;
            _motorMass = k > 0f ? 1f / k : 0f;
            _perpImpulse *= ratio;
            _springImpulse *= ratio;
            _motorImpulse = MotorEnabled ? MathHelper.Clamp(_motorImpulse * ratio, -MaxMotorTorque * dt, MaxMotorTorque * dt) : 0f;

            Vector2 p = _perpImpulse * _perp + _springImpulse * _axis;
            a.LinVel -= mA * p;
            a.AngVel -= iA * (_perpImpulse * _sAy + _springImpulse * _sAx + _motorImpulse);
            b.LinVel += mB * p;
            b.AngVel += iB * (_perpImpulse * _sBy + _springImpulse * _sBx + _motorImpulse);
        }

        internal override void SolveVelocity(float dt)
        {
            Body a = BodyA, b = BodyB;
            float mA = a.InvMass, mB = b.InvMass, iA = a.InvI, iB = b.InvI;

            if (_springMass > 0f)
            {
                float cdot = Vector2.Dot(_axis, b.LinVel - a.LinVel) + _sBx * b.AngVel - _sAx * a.AngVel;
                float impulse = -_springMass * (cdot + _springBias + _gamma * _springImpulse);
                _springImpulse += impulse;
                ApplyLine(a, b, _axis, _sAx, _sBx, impulse);
            }

            if (MotorEnabled)
            {
                float cdot = b.AngVel - a.AngVel - MotorSpeed;
                float max = MaxMotorTorque * dt;
                float old = _motorImpulse;
                _motorImpulse = MathHelper.Clamp(_motorImpulse - _motorMass * cdot, -max, max);
                float impulse = _motorImpulse - old;
                a.AngVel -= iA * impulse;
                b.AngVel += iB * impulse;
            }

            {
                float cdot = Vector2.Dot(_perp, b.LinVel - a.LinVel) + _sBy * b.AngVel - _sAy * a.AngVel;
                float impulse = -_perpMass * cdot;
                _perpImpulse += impulse;
                ApplyLine(a, b, _perp, _sAy, _sBy, impulse);
            }
        }

        internal override void SolvePosition()
        {
            Body a = BodyA, b = BodyB;
            Vector2 rA = a.ToWorldVector(_localAnchorA - a.LocalCenter);
            Vector2 rB = b.ToWorldVector(_localAnchorB - b.LocalCenter);
            Vector2 d = b.Center + rB - a.Center - rA;
            Vector2 perp = a.ToWorldVector(new Vector2(-_localAxis.Y, _localAxis.X));
            float sA = Cross(d + rA, perp), sB = Cross(rB, perp);
            float k = a.InvMass + b.InvMass + a.InvI * sA * sA + b.InvI * sB * sB;
            float c = MathHelper.Clamp(Vector2.Dot(d, perp), -MaxCorrection, MaxCorrection);
            if (k > 0f)
            {
                float impulse = -c / k;
                a.Move(-a.InvMass * impulse * perp, -a.InvI * impulse * sA);
                b.Move(b.InvMass * impulse * perp, b.InvI * impulse * sB);
            }
        }

        private static void ApplyLine(Body a, Body b, Vector2 dir, float sA, float sB, float impulse)
        {
            a.LinVel -= a.InvMass * impulse * dir;
            a.AngVel -= a.InvI * impulse * sA;
            b.LinVel += b.InvMass * impulse * dir;
            b.AngVel += b.InvI * impulse * sB;
        }
    }
}
