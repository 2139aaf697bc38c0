// Stand-in for Farseer Physics' RevoluteJoint: pins a point of one body to a point of another.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using static FarseerPhysics.Dynamics.Contacts.Contact;

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// Holds an anchor point of B on an anchor point of A; both bodies may turn about it. The world
    /// solves the velocities of all its revolute joints at once (SolveAll).
    /// </summary>
    public class RevoluteJoint : Joint
    {
        private const float MaxCorrection = 0.2f;

        private readonly Vector2 _localAnchorA, _localAnchorB;

        internal RevoluteJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB)
            : base(bodyA, bodyB)
        {
            _localAnchorA = localAnchorA;
            _localAnchorB = localAnchorB;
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

        /// <summary>
        /// Gives every joint the impulse that stops the relative motion of its two anchor points,
        /// all joints together (K = J M^-1 J^T solved by Cholesky). A chain of planks pulled nearly
        /// straight is close to singular: solved one joint at a time, a few passes per step leave
        /// it falling, and carrying impulses over to the next step to make up for that pumps energy
        /// into it. Solved exactly, with nothing carried over, the chain just holds.
        /// </summary>
        internal static void SolveAll(List<RevoluteJoint> joints)
        {
            int n = 2 * joints.Count;
            double[,] k = new double[n, n];
            double[] x = new double[n];
            Vector2[] r = new Vector2[n];
            for (int i = 0; i < joints.Count; i++)
            {
                Body a = joints[i].BodyA, b = joints[i].BodyB;
                r[2 * i] = a.ToWorldVector(joints[i]._localAnchorA - a.LocalCenter);
                r[2 * i + 1] = b.ToWorldVector(joints[i]._localAnchorB - b.LocalCenter);
                Vector2 v = RelativeVelocity(a, b, r[2 * i], r[2 * i + 1]);
                x[2 * i] = -v.X;
                x[2 * i + 1] = -v.Y;
                // Joints i and j act on each other through every dynamic body they share (s picks
                // the side of each: even s is A of i, s < 2 is A of j).
                for (int j = 0; j <= i; j++)
                {
                    for (int s = 0; s < 4; s++)
                    {
                        Body body = s % 2 == 0 ? a : b;
                        if (body != (s < 2 ? joints[j].BodyA : joints[j].BodyB) || !body.IsDynamic)
                        {
                            continue;
                        }
                        Vector2 pi = r[2 * i + s % 2], pj = r[2 * j + s / 2];
                        float sign = s == 0 || s == 3 ? 1f : -1f, m = body.InvMass, w = body.InvI;
                        k[2 * i, 2 * j] += sign * (m + w * pi.Y * pj.Y);
                        k[2 * i, 2 * j + 1] -= sign * w * pi.Y * pj.X;
                        k[2 * i + 1, 2 * j] -= sign * w * pi.X * pj.Y;
                        k[2 * i + 1, 2 * j + 1] += sign * (m + w * pi.X * pj.X);
                    }
                }
            }
            // Factor the lower triangle in place and substitute forward, then back. The diagonal
            // is raised a little: a straight chain between fixed ends can carry any tension
            // without moving, which leaves K singular.
            for (int c = 0; c < n; c++)
            {
                double d = k[c, c] * (1 + 1e-6) + 1e-9;
                for (int m = 0; m < c; m++)
                {
                    d -= k[c, m] * k[c, m];
                    x[c] -= k[c, m] * x[m];
                }
                k[c, c] = d = Math.Sqrt(Math.Max(d, 1e-12));
                x[c] /= d;
                for (int row = c + 1; row < n; row++)
                {
                    for (int m = 0; m < c; m++)
                    {
                        k[row, c] -= k[row, m] * k[c, m];
                    }
                    k[row, c] /= d;
                }
            }
            for (int c = n - 1; c >= 0; c--)
            {
                for (int m = c + 1; m < n; m++)
                {
                    x[c] -= k[m, c] * x[m];
                }
                x[c] /= k[c, c];
            }
            for (int i = 0; i < joints.Count; i++)
            {
                Apply(joints[i].BodyA, joints[i].BodyB, r[2 * i], r[2 * i + 1], new Vector2((float)x[2 * i], (float)x[2 * i + 1]));
            }
        }
    }
}
