using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Block
    /// </summary>
    class Block : Box
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        public Block(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // This runs after the base constructor has built the body, so it overrides the mass of
            // 4 and friction Box.CreateBody set.
            _body.Mass = 10;
            _body.Friction = 1;
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/block";
        }
        /// <summary>
        /// Get ative distance
        /// </summary>
        /// <returns></returns>
        public override int GetActiveDistance()
        {
            // A block stays active until it is pushed more than 50 units from its start, far more
            // than a box's 10.
            return 50;
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            return "block";
        }
    }
}
