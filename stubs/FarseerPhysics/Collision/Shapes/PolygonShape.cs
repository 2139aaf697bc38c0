// Stand-in for Farseer Physics' PolygonShape: a convex polygon in body coordinates.
using System;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>
    /// A convex polygon in body coordinates. Duplicate and collinear points are dropped and the
    /// points are put in the library's winding (positive signed area).
    /// </summary>
    public class PolygonShape : Shape
    {
        internal Vector2[] Normals;

        public PolygonShape(Vertices vertices, float density)
            : base(density)
        {
            Vertices v = new Vertices(vertices);
            if (v.SignedArea2() < 0f)
            {
                v.Reverse();
            }
            // Drop points that repeat or lie on the line through their neighbours.
            for (int i = 0; i < v.Count && v.Count > 3; )
            {
                Vector2 prev = v[(i + v.Count - 1) % v.Count], next = v[(i + 1) % v.Count];
                Vector2 e1 = v[i] - prev, e2 = next - v[i];
                float cross = e1.X * e2.Y - e1.Y * e2.X;
                if (e1.LengthSquared() < 1e-10f || Math.Abs(cross) <= 1e-6f * (e1.Length() * e2.Length()))
                {
                    v.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            Vertices = v;
            Normals = new Vector2[v.Count];
            for (int i = 0; i < v.Count; i++)
            {
                Vector2 e = v[(i + 1) % v.Count] - v[i];
                Vector2 n = new Vector2(e.Y, -e.X);
                Normals[i] = n.LengthSquared() > 0f ? Vector2.Normalize(n) : Vector2.UnitY;
            }
        }

        public Vertices Vertices { get; private set; }

        internal override Shape Clone()
        {
            return new PolygonShape(Vertices, Density);
        }

        internal override void ComputeMass(out float mass, out Vector2 center, out float inertia)
        {
            // Sum over the triangles (origin, p, q): area, first and second moments.
            float area = 0f, second = 0f;
            Vector2 first = Vector2.Zero;
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vector2 p = Vertices[i], q = Vertices[(i + 1) % Vertices.Count];
                float cross = p.X * q.Y - p.Y * q.X;
                area += 0.5f * cross;
                first += cross / 6f * (p + q);
                second += cross / 12f * (p.LengthSquared() + Vector2.Dot(p, q) + q.LengthSquared());
            }
            mass = Density * area;
            center = area > 0f ? first / area : Vector2.Zero;
            inertia = Density * second;
        }
    }
}
