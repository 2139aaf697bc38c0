/*
 * Defines a roadster that inherits Jeep's two-joint drive and overrides only tuning values. Its
 * SpeedFactor of 1.2 scales motor speed and drive-joint torque in Jeep.ApplyTorque, and its torque
 * table and mass setup match Sport's.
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
    /// Lighter Jeep variant with 20% extra speed.
    /// </summary>
    public class Roadster : Jeep
    {
        public Roadster(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public Roadster(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            // With a platform factor of 1, a torque of 200 on the drive joint becomes 240, and
            // turbo doubles that to 480.
            return 1.2f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			// The centre of mass stays at the body origin, unlike Jeep's 0.6 forward shift.
			_car.LocalCenter = new Vector2(0f, 0f);
			_car.Mass = 20;
			_wheelFront.Mass = 5;
			_wheelFront.Friction = 4.9f;
			_wheelBack.Friction = 0.9f;
			_wheelBack.Mass = 2;
		}

		/// <summary>
		/// Torque steps: 200 below 1, 190 below 5, 140 below 10, 130 below 25, otherwise 120.
		/// </summary>
		protected override float GetTorque()
		{
			int torque = 120;
			if (Math.Abs(speed) < 0)
			{
				return torque;
			}
			// Example: a drive wheel turning at 12 rad/s fails the first three tests and gets 130;
			// at 25 or more no branch matches and 120 stays.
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
			return new Vector2(105, 44);
		}

		protected override Vector2 GetBackWheelStaticPos()
		{
			return new Vector2(12, 44);
		}

		protected override HornType GetHornType()
		{
			return HornType.Horn2;
		}

		/// <summary>
		/// Returns CarType.Coupe, the same value as Coupe and Monster.
		/// </summary>
		public override CarType GetCarType()
		{
			return CarType.Coupe;
		}

		protected override Vector2 GetBackWheelPosition()
		{
			// Both wheels sit 1.3 below the body origin, 1.4 behind and 2.8 ahead, a wheelbase of
			// 4.2.
			return new Vector2(_car.Position.X - 1.4f, _car.Position.Y + 1.3f);
		}

		protected override Vector2 GetFrontWheelPosition()
		{
			return new Vector2(_car.Position.X + 2.8f, _car.Position.Y + 1.3f);
		}

		public override string GetCarSpriteName()
		{
			return "Samples/roadster";
		}

		public override string GetWheelSpriteName()
		{
			return "Samples/wheel3";
		}
    }
}
