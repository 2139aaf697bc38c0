/*
 * Defines a two-wheeled racer by filling BaseCar's hooks with fixed numbers: a speed multiplier,
 * body and wheel masses and frictions, wheel offsets from the body, and sprite names. RedBike
 * repeats every physics number here and differs only in its body sprite and CarType.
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
	public class Bike : BaseCar
	{
        
		public Bike(World w, float scale, ContentManager content, Vector2 position) :
            base(w, scale, content, position)
		{
		}

        public Bike(float scale, ContentManager content, Vector2 position) : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            // A multiplier of 1, so the inherited platformSpeedFactor passes through unchanged.
            return 1f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			_car.LocalCenter = new Vector2(0, 0);
			_car.Mass = 7f;
            // The back wheel weighs twice the front (4 against 2) and grips roughly twice as hard
            // (3.9 against 1.9).
            _wheelFront.Mass = 2f;
            _wheelFront.Friction = 1.9f;
			_wheelBack.Friction = 3.9f;
			_wheelBack.Mass = 4f;
		}

        protected override Vector2 GetBackWheelPosition()
        {
            // Offsets are in simulation units: with the body at (10, 0) the back wheel starts at
            // (8.3, 1.8), 3.04 units behind the front one at (11.34, 1.73).
            return new Vector2(_car.Position.X - 1.7f, _car.Position.Y + 1.8f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 1.34f, _car.Position.Y + 1.73f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/sport_bike";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/bike_wheel";
        }

        public override CarType GetCarType()
        {
            return CarType.Bike;
        }
	}
}
