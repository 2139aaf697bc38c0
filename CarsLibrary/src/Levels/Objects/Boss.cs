using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Boss head
    /// </summary>
    class Boss : Sign
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content</param>
        /// <param name="position">Position</param>
        public Boss(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            // This tag must match the "boss" case in LevelObject.ReadFromXml, or saved bosses will
            // not load back.
            return "boss";
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/boss";
        }
    }
}
