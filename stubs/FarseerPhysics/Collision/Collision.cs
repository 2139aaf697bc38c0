// Stand-in for Farseer Physics' narrow phase: contact points between circles and convex polygons.
using System;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision
{
    /// <summary>
    /// One contact point in world coordinates; Separation is negative when the shapes overlap.
    /// </summary>
    internal struct ManifoldPoint
    {
        public Vector2 Point;
        public float Separation;
        public int Id;
    }

    /// <summary>
    /// Finds up to two contact points between two fixtures from their world geometry (see
    /// Fixture.Synchronize). Points are reported while the gap is below Margin.
    /// </summary>
    internal static class Narrowphase
    {
        internal const float Margin = 0.02f;

        /// <summary>
        /// Returns the number of points written; normal points from a to b.
        /// </summary>
        internal static int Collide(Fixture a, Fixture b, ManifoldPoint[] points, out Vector2 normal)
        {
            bool circleA = a.Shape is CircleShape, circleB = b.Shape is CircleShape;
            if (circleA && circleB)
            {
                return Circles(a, b, points, out normal);
            }
            if (circleB)
            {
                return PolygonCircle(a, b, points, out normal);
            }
            if (circleA)
            {
                int n = PolygonCircle(b, a, points, out normal);
                normal = -normal;
                return n;
            }
            return Polygons(a, b, points, out normal);
        }

        private static int Circles(Fixture a, Fixture b, ManifoldPoint[] points, out Vector2 normal)
        {
            float ra = ((CircleShape)a.Shape).Radius, rb = ((CircleShape)b.Shape).Radius;
            Vector2 d = b.WorldCenter - a.WorldCenter;
            float dist = d.Length();
            normal = dist > 1e-6f ? d / dist : Vector2.UnitY;
            float sep = dist - ra - rb;
            if (sep > Margin)
            {
                return 0;
            }
            points[0] = new ManifoldPoint { Point = a.WorldCenter + normal * (ra + 0.5f * sep), Separation = sep };
            return 1;
        }

        private static int PolygonCircle(Fixture poly, Fixture circle, ManifoldPoint[] points, out Vector2 normal)
        {
            float r = ((CircleShape)circle.Shape).Radius;
            Vector2 c = circle.WorldCenter;
            Vector2[] v = poly.WorldVertices, nrm = poly.WorldNormals;
            int count = v.Length, face = 0;
            float maxSep = float.MinValue;
            for (int i = 0; i < count; i++)
            {
                float s = Vector2.Dot(nrm[i], c - v[i]);
                if (s > maxSep)
                {
                    maxSep = s;
                    face = i;
                }
            }
            normal = nrm[face];
            if (maxSep > r + Margin)
            {
                return 0;
            }
            float sep = maxSep - r;
            if (maxSep > 0f)
            {
                // The centre is outside: the nearest feature is this face or one of its ends.
                Vector2 v1 = v[face], v2 = v[(face + 1) % count];
                Vector2 corner = Vector2.Zero;
                bool isCorner = false;
                if (Vector2.Dot(c - v1, v2 - v1) <= 0f)
                {
                    corner = v1;
                    isCorner = true;
                }
                else if (Vector2.Dot(c - v2, v1 - v2) <= 0f)
                {
                    corner = v2;
                    isCorner = true;
                }
                if (isCorner)
                {
                    Vector2 d = c - corner;
                    float dist = d.Length();
                    sep = dist - r;
                    if (sep > Margin || dist < 1e-6f)
                    {
                        return 0;
                    }
                    normal = d / dist;
                }
            }
            points[0] = new ManifoldPoint { Point = c - normal * (r + 0.5f * sep), Separation = sep };
            return 1;
        }

        private static int Polygons(Fixture a, Fixture b, ManifoldPoint[] points, out Vector2 normal)
        {
            normal = Vector2.Zero;
            float sepA = MaxSeparation(a, b, out int edgeA);
            if (sepA > Margin)
            {
                return 0;
            }
            float sepB = MaxSeparation(b, a, out int edgeB);
            if (sepB > Margin)
            {
                return 0;
            }
            Fixture refF = a, inc = b;
            int refEdge = edgeA, flip = 0;
            // Prefer A as the reference so the choice does not flicker between near-equal faces.
            if (sepB > 0.98f * sepA + 0.001f)
            {
                refF = b;
                inc = a;
                refEdge = edgeB;
                flip = 1;
            }
            Vector2[] rv = refF.WorldVertices, iv = inc.WorldVertices, inrm = inc.WorldNormals;
            Vector2 n = refF.WorldNormals[refEdge];
            // The incident edge is the one on the other polygon facing most against n.
            int incEdge = 0;
            float minDot = float.MaxValue;
            for (int i = 0; i < iv.Length; i++)
            {
                float d = Vector2.Dot(inrm[i], n);
                if (d < minDot)
                {
                    minDot = d;
                    incEdge = i;
                }
            }
            Vector2 p0 = iv[incEdge], p1 = iv[(incEdge + 1) % iv.Length];
            Vector2 v1 = rv[refEdge], v2 = rv[(refEdge + 1) % rv.Length];
            Vector2 t = v2 - v1;
            float len = t.Length();
            if (len < 1e-6f)
            {
                return 0;
            }
            t /= len;
            // Clip the incident edge to the reference edge's extent along t.
            if (!Clip(ref p0, ref p1, -t, -Vector2.Dot(t, v1)) || !Clip(ref p0, ref p1, t, Vector2.Dot(t, v2)))
            {
                return 0;
            }
            normal = flip == 0 ? n : -n;
            int count = 0, id = (flip << 24) | (refEdge << 16) | (incEdge << 8);
            for (int i = 0; i < 2; i++)
            {
                Vector2 p = i == 0 ? p0 : p1;
                float sep = Vector2.Dot(n, p - v1);
                if (sep <= Margin)
                {
                    points[count] = new ManifoldPoint { Point = p - 0.5f * sep * n, Separation = sep, Id = id | i };
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The largest separation of b from one of a's faces (negative while they overlap).
        /// </summary>
        private static float MaxSeparation(Fixture a, Fixture b, out int edge)
        {
            Vector2[] av = a.WorldVertices, an = a.WorldNormals, bv = b.WorldVertices;
            float best = float.MinValue;
            edge = 0;
            for (int i = 0; i < av.Length; i++)
            {
                float min = float.MaxValue;
                for (int j = 0; j < bv.Length; j++)
                {
                    min = Math.Min(min, Vector2.Dot(an[i], bv[j] - av[i]));
                }
                if (min > best)
                {
                    best = min;
                    edge = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Keeps the part of segment p0-p1 where dot(n, p) &lt;= offset; false if none is left.
        /// </summary>
        private static bool Clip(ref Vector2 p0, ref Vector2 p1, Vector2 n, float offset)
        {
            float d0 = Vector2.Dot(n, p0) - offset, d1 = Vector2.Dot(n, p1) - offset;
            if (d0 > 0f && d1 > 0f)
            {
                return false;
            }
            if (d0 > 0f)
            {
                p0 = p0 + d0 / (d0 - d1) * (p1 - p0);
            }
            else if (d1 > 0f)
            {
                p1 = p1 + d1 / (d1 - d0) * (p0 - p1);
            }
            return true;
        }
    }
}
