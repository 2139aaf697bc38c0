using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Ice block
    /// </summary>
    class Ice : Box
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content</param>
        /// <param name="position">Position</param>
        public Ice(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // This runs after Box builds the body, so it replaces the mass and friction set there
            // with a lighter, slipperier block.
            _body.Mass = 2;
            _body.Friction = 0.2f;
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/ice";
        }
        /// <summary>
        /// Get ative distance
        /// </summary>
        /// <returns></returns>
        public override int GetActiveDistance()
        {
            // This returns the same value as Box, so an ice block is disabled after moving more
            // than 10 units horizontally.
            return 10;
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            // This tag must match the "ice" case in ReadFromXml.
            return "ice";
        }
    }
}
