/*
 * Pick-up that gives any car one extra block, whether or not it is the player. Apply acts only
 * while the car can take a power-up. It then sets _applied so Prize.Update stops calling it, and
 * calls AddBlock.
 */
using FarseerPhysics.Dynamics;
using CarsLibrary.Cars;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    class Drop : Prize
    {
        public Drop(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// With false here, Prize's collision handler accepts non-player cars. It still refuses a
        /// car that cannot add a power-up.
        /// </summary>
        protected override bool IsForPlayer()
        {
            return false;
        }


        protected override void Apply(BaseCar car)
        {
            if (car.CanAddPowerUp)
            {
                // When visible is false the sound is skipped, but the block is still given.
                if (visible)
                {
                    Sound.PlayPowerup2();                    
                }
                _applied = true;
                car.AddBlock();
            }
        }



        public override string GetSpriteName()
        {
            return "Samples/Prize/dropBlock";
        }

        protected override string GetMessageTextureName()
        {
            return "Samples/Prize/dropBlock";
        }


        public override string TagName()
        {
            return "drop";
        }
    }
}
