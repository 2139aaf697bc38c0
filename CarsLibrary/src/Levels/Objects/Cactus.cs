using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Cactus
    /// </summary>
    class Cactus : Sign
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content</param>
        /// <param name="position">Position</param>
        public Cactus(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            // This tag must match the "cactus" case in ReadFromXml for a saved level to load back.
            return "cactus";
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/cactus";
        }
    }
}
