// Stand-in for Farseer Physics' Fixture: attaches one shape to a body with its material and filter.
using System;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// One shape on a body, with friction, restitution and collision filtering.
    /// </summary>
    public class Fixture
    {
        private static int _nextId;

        internal readonly int Id;
        // World-space geometry and bounding box, refreshed by Synchronize each step.
        internal Vector2[] WorldVertices;
        internal Vector2[] WorldNormals;
        internal Vector2 WorldCenter;
        internal float MinX, MinY, MaxX, MaxY;

        internal Fixture(Body body, Shape shape)
        {
            Id = ++_nextId;
            Body = body;
            Shape = shape.Clone();
            Friction = 0.2f;
            CollisionCategories = Category.Cat1;
            CollidesWith = Category.All;
            if (Shape is PolygonShape p)
            {
                WorldVertices = new Vector2[p.Vertices.Count];
                WorldNormals = new Vector2[p.Vertices.Count];
            }
        }

        public Body Body { get; private set; }

        public Shape Shape { get; private set; }

        public float Friction { get; set; }

        public float Restitution { get; set; }

        public Category CollisionCategories { get; set; }

        public Category CollidesWith { get; set; }

        /// <summary>
        /// Farseer's Synchronize takes the broad phase and two transforms and moves broad-phase
        /// proxies. This stub takes neither: it reads the body's current position and rotation and
        /// recomputes the world vertices, normals and an axis-aligned box itself.
        /// </summary>
        internal void Synchronize()
        {
            Vector2 pos = Body.Position;
            float c = (float)Math.Cos(Body.Rotation), s = (float)Math.Sin(Body.Rotation);
            if (Shape is CircleShape circle)
            {
                // The circle is centred on the body position alone. Farseer instead transforms the
                // circle's local position, so in this stub an offset circle sits at its body's
                // origin.
                WorldCenter = pos;
                MinX = pos.X - circle.Radius;
                MaxX = pos.X + circle.Radius;
                MinY = pos.Y - circle.Radius;
                MaxY = pos.Y + circle.Radius;
                return;
            }
            PolygonShape poly = (PolygonShape)Shape;
            MinX = MinY = float.MaxValue;
            MaxX = MaxY = float.MinValue;
            for (int i = 0; i < WorldVertices.Length; i++)
            {
                Vector2 v = pos + Body.Rotate(poly.Vertices[i], c, s);
                WorldVertices[i] = v;
                WorldNormals[i] = Body.Rotate(poly.Normals[i], c, s);
                MinX = Math.Min(MinX, v.X);
                MaxX = Math.Max(MaxX, v.X);
                MinY = Math.Min(MinY, v.Y);
                MaxY = Math.Max(MaxY, v.Y);
            }
        }
    }
}
