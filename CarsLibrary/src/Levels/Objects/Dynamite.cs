/*
 * Pick-up that gives a car a dynamite charge, following the same pattern as Drop with its own
 * sound, sprite, tag and boom message texture. Update and Draw only forward to Prize.
 */
using CarsLibrary.Cars;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    class Dynamite:Prize
    {
        double _appliedTime;
        private Texture2D _bangText;

        public Dynamite(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            _bangText = content.Load<Texture2D>("Samples/bang");
            
        }

        public override void Update(GameTime gameTime)
        {
           
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch sb)
        {
            
            base.Draw(sb);
        }

        /// <summary>
        /// If CanAddPowerUp is false nothing changes and _applied stays false. Prize.Update calls
        /// Apply only while that flag is true, so the pick-up waits until the car can take it.
        /// </summary>
        protected override void Apply(BaseCar car)
        {
            if (car.CanAddPowerUp)
            {
                if (visible)
                {
                    Sound.PlayPowerup2();                    
                }
                _applied = true;
                // _applied is set before the car is given the charge, so a later frame cannot
                // apply it twice.
                car.AddDynamite();
            }

       }

        public override string GetSpriteName()
        {
            return "Samples/Prize/dynamite";
        }

        protected override string GetMessageTextureName()
        {
            return "Samples/Prize/boom";
        }


        public override string TagName()
        {
            return "dynamite";
        }
    }
}
