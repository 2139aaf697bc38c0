// Stand-in for Farseer Physics' Vertices: a polygon's points, serialisable with DataContractSerializer.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    /// <summary>
    /// The points of a polygon, in order around its outline. A plain List subclass, so
    /// DataContractSerializer reads and writes it as a collection.
    /// </summary>
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(int capacity)
            : base(capacity)
        {
        }

        public Vertices(IEnumerable<Vector2> vertices)
            : base(vertices)
        {
        }

        /// <summary>
        /// Moves every point by the given offset.
        /// </summary>
        public void Translate(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i] += value;
            }
        }

        /// <summary>
        /// Multiplies every point component-wise by the given factors.
        /// </summary>
        public void Scale(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i] *= value;
            }
        }

        /// <summary>
        /// Twice the signed area; positive when the points run counter-clockwise in y-up axes
        /// (clockwise on a y-down screen), the winding used throughout this library.
        /// </summary>
        internal float SignedArea2()
        {
            float a = 0f;
            for (int i = 0; i < Count; i++)
            {
                Vector2 p = this[i];
                Vector2 q = this[(i + 1) % Count];
                a += p.X * q.Y - p.Y * q.X;
            }
            return a;
        }
    }
}
