using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Finish
    /// </summary>
    class Finish : Sign
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content</param>
        /// <param name="position">Position</param>
        public Finish(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            // This tag must match the "finish" case in ReadFromXml.
            return "finish";
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/finish";
        }
    }
}
