/*
 * Defines a two-wheeled racer by filling BaseCar's hooks with fixed numbers: speed multiplier,
 * masses and frictions, wheel offsets from the body, and sprite names. Compared with Bike, both
 * wheels weigh the same and the wheels sit farther apart.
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
	public class Chopper : BaseCar
	{
        
		public Chopper(World w, float scale, ContentManager content, Vector2 position) :
            base(w, scale, content, position)
		{
		}

        public Chopper(float scale, ContentManager content, Vector2 position) : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            return 1f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			_car.LocalCenter = new Vector2(0, 0);
			_car.Mass = 7f;
			// Both wheels weigh 4, for a total of 15 with the body, while the back wheel grips at
			// 3.9 against the front's 1.9.
			_wheelFront.Mass = 4f;
			_wheelFront.Friction = 1.9f;
			_wheelBack.Friction = 3.9f;
			_wheelBack.Mass = 4f;
		}

        protected override Vector2 GetBackWheelPosition()
        {
            // With the body at (10, 0), the back wheel starts at (7.7, 1.5) and the front at
            // (11.8, 1.73), 4.1 units apart.
            return new Vector2(_car.Position.X - 2.3f, _car.Position.Y + 1.5f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 1.8f, _car.Position.Y + 1.73f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/chopper";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/bike_wheel3";
        }

        public override CarType GetCarType()
        {
            return CarType.Chopper;
        }
	}
}
