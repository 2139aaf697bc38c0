// Stand-in for Farseer Physics' JointFactory: creates joints and adds them to the world.
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    public static class JointFactory
    {
        /// <summary>
        /// Pins the point anchor of B (B's coordinates) to A where that point is now, and adds the
        /// joint to the world.
        /// </summary>
        public static RevoluteJoint CreateRevoluteJoint(World world, Body bodyA, Body bodyB, Vector2 anchor)
        {
            Vector2 point = bodyB.Position + bodyB.ToWorldVector(anchor);
            RevoluteJoint joint = new RevoluteJoint(bodyA, bodyB, bodyA.ToLocalPoint(point), anchor);
            world.AddJoint(joint);
            return joint;
        }
    }
}
