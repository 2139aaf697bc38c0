// Stand-in for Farseer Physics' Joint: the base of the wheel and revolute joints.
namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>
    /// A constraint between two bodies. Bodies joined by a joint never collide with each other.
    /// </summary>
    public abstract class Joint
    {
        protected Joint(Body bodyA, Body bodyB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
            Enabled = true;
        }

        internal Body BodyA { get; private set; }

        internal Body BodyB { get; private set; }

        /// <summary>
        /// A disabled joint is not solved.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Computes effective masses and applies the previous step's impulses, scaled by ratio (this
        /// step's length over the previous one's) so that they stay the same forces.
        /// </summary>
        internal virtual void Prepare(float dt, float ratio)
        {
        }

        internal virtual void SolveVelocity(float dt)
        {
        }

        /// <summary>
        /// Moves the bodies to reduce the drift of the rigid parts of the constraint.
        /// </summary>
        internal virtual void SolvePosition()
        {
        }
    }
}
