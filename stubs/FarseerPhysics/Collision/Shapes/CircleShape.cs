// Stand-in for Farseer Physics' CircleShape: a circle centred on the body origin.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>
    /// A circle centred on the body origin.
    /// </summary>
    public class CircleShape : Shape
    {
        public CircleShape(float radius, float density)
            : base(density)
        {
            Radius = radius;
        }

        public float Radius { get; private set; }

        internal override Shape Clone()
        {
            return new CircleShape(Radius, Density);
        }

        internal override void ComputeMass(out float mass, out Vector2 center, out float inertia)
        {
            mass = Density * MathHelper.Pi * Radius * Radius;
            center = Vector2.Zero;
            inertia = 0.5f * mass * Radius * Radius;
        }
    }
}
