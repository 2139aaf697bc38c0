/*
 * Cash prize worth 500 that only the player car can collect. Because IsForPlayer returns true,
 * Prize's collision handler ignores other cars. Apply adds the amount to the car's level money and
 * plays a sound.
 */
using FarseerPhysics.Dynamics;
using CarsLibrary.Cars;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    class Money : Prize
    {
        public const int amount = 500;

        public Money(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {

        }

        protected override bool IsForPlayer()
        {
            return true;
        }

        protected override void Apply(BaseCar car)
        {
            // The check repeats here. A non-player car that got past it would earn nothing but
            // still use up the prize.
            if (car.IsPlayer)
            {
                Sound.PlayPowerup1();
                car.AddLevelMoney(amount);
            }
            // _applied is set in every case, so one Apply uses up the prize and Prize.Update stops
            // calling it.
            _applied = true;
        }

        protected override string GetMessageTextureName()
        {
            return "Samples/Prize/500";
        }

        public override string GetSpriteName()
        {
            return "Samples/Prize/money";
        }


        public override string TagName()
        {
            return "money";
        }
    }
}
