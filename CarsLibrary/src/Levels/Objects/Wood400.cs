/*
 * Plank box with the wood400 sprite and tag and an active distance of 8. Its body mass is set to 5
 * after the base builds it.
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
    class Wood400:Box
    {
        public Wood400(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // Setting Mass directly replaces the mass Farseer worked out from the fixture density.
            _body.Mass = 5f;
        }

        public override string TagName()
        {
            return "wood400";
        }


        public override string GetSpriteName()
        {
            return "Samples/wood400";
        }

        public override int GetActiveDistance()
        {
            return 8;
        }
    }
}
