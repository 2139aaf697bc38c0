/*
 * Defines a sport car that derives directly from BaseCar, so it drives through BaseCar's own path
 * rather than Jeep's two-joint drive. It supplies the values BaseCar asks for: speed factor, mass
 * and friction, a torque table keyed on drive-wheel spin, wheel placement, horn, type and sprite
 * names.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using System;
using CarsLibrary.ScreenSystem;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Cars
{
    /// <summary>
    /// Single-drive car deriving straight from BaseCar, with 20% extra speed.
    /// </summary>
    public class Sport : BaseCar
    {
        public Sport(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public Sport(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            // This is the same 1.2 multiple of the platform factor as Roadster uses.
            return 1.2f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			// Mass and friction match Roadster, with the grippy front wheel at 4.9 against the
			// rear's 0.9.
			_car.LocalCenter = new Vector2(0f, 0f);
			_car.Mass = 20;
			_wheelFront.Mass = 5;
			_wheelFront.Friction = 4.9f;
			_wheelBack.Friction = 0.9f;
			_wheelBack.Mass = 2;
		}

		/// <summary>
		/// Torque steps match Roadster: 200, 190, 140, 130, and 120 from 25 up.
		/// </summary>
		protected override float GetTorque()
		{
			int torque = 120;
			if (Math.Abs(speed) < 0)
			{
				return torque;
			}
			// Example: a drive wheel at 3 rad/s passes the second test and gets 190, while one at
			// 0.5 gets 200.
			if (Math.Abs(GetDriveWheel().AngularVelocity) < 1f)
			{
				torque = 200;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 5f)
			{
				torque = 190;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 10f)
			{
				torque = 140;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 25f)
			{
				torque = 130;
			}
			return torque;
		}

		protected override Vector2 GetFrontWheelStaticPos()
		{
			// In sprite pixels the wheels are 102 apart on the same row, 32.
			return new Vector2(116, 32);
		}

		protected override Vector2 GetBackWheelStaticPos()
		{
			return new Vector2(14, 32);
		}

		protected override HornType GetHornType()
		{
			return HornType.Horn2;
		}

		public override CarType GetCarType()
		{
			return CarType.Sport;
		}

		/// <summary>
		/// Widest wheelbase: 1.2 behind and 3 ahead of the body origin.
		/// </summary>
		protected override Vector2 GetBackWheelPosition()
		{
			// The front wheel sits 0.1 higher than the rear, 1.1 against 1.2 below the body
			// origin.
			return new Vector2(_car.Position.X - 1.2f, _car.Position.Y + 1.2f);
		}

		protected override Vector2 GetFrontWheelPosition()
		{
			return new Vector2(_car.Position.X + 3f, _car.Position.Y + 1.1f);
		}

		public override string GetCarSpriteName()
		{
			return "Samples/sport";
		}

		public override string GetWheelSpriteName()
		{
			return "Samples/wheel3";
		}
    }
}
