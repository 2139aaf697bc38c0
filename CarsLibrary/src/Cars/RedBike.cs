/*
 * Defines a two-wheeled racer whose speed multiplier, masses, frictions and wheel offsets match
 * Bike exactly; only the body sprite and the reported CarType differ.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

using CarsLibrary.ScreenSystem;
using CarsLibrary.Levels;

namespace CarsLibrary.Cars
{
	public class RedBike : BaseCar
	{
        
		public RedBike(World w, float scale, ContentManager content, Vector2 position) :
            base(w, scale, content, position)
		{
		}

        public RedBike(float scale, ContentManager content, Vector2 position) : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            return 1f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			_car.LocalCenter = new Vector2(0, 0);
			// Total mass is 13: body 7, front wheel 2, back wheel 4.
			_car.Mass = 7f;
            _wheelFront.Mass = 2f;
            _wheelFront.Friction = 1.9f;
			_wheelBack.Friction = 3.9f;
			_wheelBack.Mass = 4f;
		}

        protected override Vector2 GetBackWheelPosition()
        {
            // Back offset (-1.7, +1.8) and front offset (+1.34, +1.73) from the body's position
            // give a wheelbase of 3.04 simulation units.
            return new Vector2(_car.Position.X - 1.7f, _car.Position.Y + 1.8f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 1.34f, _car.Position.Y + 1.73f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/red_bike";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/bike_wheel";
        }

        public override CarType GetCarType()
        {
            // Level7 and Level8 each place one RedBike, at X = 15 + GetCarsStartX().
            return CarType.RedBike;
        }
	}
}
