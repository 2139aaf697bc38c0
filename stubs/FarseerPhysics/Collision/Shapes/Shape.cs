// Stand-in for Farseer Physics' Shape: the base of the circle and convex polygon shapes.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>
    /// A collision shape in body coordinates. Body.CreateFixture copies the shape, so changing a
    /// shape afterwards does not affect fixtures already made from it.
    /// </summary>
    public abstract class Shape
    {
        protected Shape(float density)
        {
            Density = density;
        }

        /// <summary>
        /// Mass per unit area.
        /// </summary>
        public float Density { get; set; }

        internal abstract Shape Clone();

        /// <summary>
        /// Mass, centroid (body coordinates) and rotational inertia about the body origin.
        /// </summary>
        internal abstract void ComputeMass(out float mass, out Vector2 center, out float inertia);
    }
}
