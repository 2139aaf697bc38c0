   /*
    * A Sign with the tractor sprite and tag. It gets the same static, non-colliding body outside
    * edit mode and the Cat2 category as Sign.
    */
   using FarseerPhysics.Dynamics;
   using Microsoft.Xna.Framework.Content;
   using Microsoft.Xna.Framework;

    using CarsLibrary.DrawingSystem;

    using FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;

    namespace CarsLibrary.Levels.Objects
    {
        class Tractor : Sign
            {
                public Tractor(World w, float scale, ContentManager content, Vector2 position)
                    : base(w, scale, content, position)
            {

            }

            /// <summary>
            /// Its own tag, so it is kept apart from a plain sign.
            /// </summary>
            public override string TagName()
            {
                return "tractor";
            }



            public override string GetSpriteName()
            {
                return "Samples/tractor";
            }
        }
    }
