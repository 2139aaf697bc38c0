/*
 * Plank box with the wood150_2 sprite, the tag wood150b and an active distance of 15, the same
 * distance as the other 150 plank.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using CarsLibrary.DrawingSystem;
using FarseerPhysics;

namespace CarsLibrary.Levels.Objects
{
    class Wood150_2 : Box
    {

        public Wood150_2(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// The tag is not the same as the sprite name: it is wood150b.
        /// </summary>
        public override string TagName()
        {
            return "wood150b";
        }


        public override string GetSpriteName()
        {
            return "Samples/wood150_2";
        }

        public override int GetActiveDistance()
        {
            return 15;
        }
    }
}
