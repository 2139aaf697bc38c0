/*
 * Pick-up that gives any car a turbo. Like the other power-up prizes, Apply acts only while
 * CanAddPowerUp is true and plays its sound only when visible. It then sets _applied so
 * Prize.Update stops calling it, and calls AddTurbo.
 */
using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using CarsLibrary.Cars;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using CarsLibrary.DrawingSystem;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    class Turbo : Prize
    {

        public Turbo(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// With false, every car can collect it. Prize's collision handler still refuses a car that
        /// cannot add a power-up.
        /// </summary>
        protected override bool IsForPlayer()
        {
            return false;
        }

            protected override void Apply(BaseCar car)
            {
                if (car.CanAddPowerUp)
                {
                    if (visible)
                    {
                        Sound.PlayPowerup3();                       
                    }
                    _applied = true;
                    car.AddTurbo();
                }

            }

        
        public override string GetSpriteName()
        {
            return "Samples/Prize/turboPrize";
        }

        protected override string GetMessageTextureName()
        {
            return "Samples/Prize/turbo";
        }


        public override string TagName()
        {
            return "turbo";
        }
    }
}
