using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using CarsLibrary.DrawingSystem;
using FarseerPhysics;

namespace CarsLibrary.Levels.Objects
{
    class Wood150:Box
    {

        public Wood150(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public override string TagName()
        {
            return "wood150";
        }


        public override string GetSpriteName()
        {
            return "Samples/wood150";
        }

        /// <summary>
        /// This returns 15 where the 400-length planks return 8: the plank is disabled once it has
        /// drifted that far sideways.
        /// </summary>
        public override int GetActiveDistance()
        {
            return 15;
        }
    }
}
