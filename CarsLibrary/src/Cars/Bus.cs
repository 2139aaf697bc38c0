/*
 * Bus reuses Jeep's construction and motor setup but drives both wheels its own way. ApplyTorque
 * gives the front joint the full GetTorque value and the back joint half of it, with one shared
 * motor speed, and unlike Jeep it leaves SpeedFactor out. Torque steps down as the front wheel
 * spins faster, and the other members fix masses, wheel offsets, sprites and horn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using CarsLibrary.ScreenSystem;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Cars
{
    public class Bus : Jeep
    {
        public Bus(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public Bus(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
        }

        protected override WheelJoint GetDriveJoint()
        {
            return _springFront;
        }

        protected override Body GetDriveWheel()
        {
            return _wheelFront;
        }

		protected override void SetupMass()
		{
			_car.LocalCenter = new Vector2(0f, 0f);
			_car.Mass = 15;
			_wheelFront.Mass = 3;
			// Both wheels weigh 3, but the front grips far harder than the back (friction 39.9
			// against 10.9).
			_wheelFront.Friction = 39.9f;
			_wheelBack.Friction = 10.9f;
			_wheelBack.Mass = 3;
		}

		protected override float GetTorque()
		{
			int torque = 120;
			if (Math.Abs(speed) < 0)
			{
				return torque;
			}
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
			return new Vector2(98, 53);
		}

		protected override Vector2 GetBackWheelStaticPos()
		{
			return new Vector2(14, 53);
		}

		protected override HornType GetHornType()
		{
			return HornType.Horn2;
		}

		public override CarType GetCarType()
		{
			return CarType.Bus;
		}

		protected override Vector2 GetBackWheelPosition()
		{
			return new Vector2(_car.Position.X - 1.2f, _car.Position.Y + 1.9f);
		}

		protected override Vector2 GetFrontWheelPosition()
		{
			return new Vector2(_car.Position.X + 2.3f, _car.Position.Y + 1.9f);
		}

		public override string GetCarSpriteName()
		{
			return "Samples/bus";
		}

		public override string GetWheelSpriteName()
		{
			return "Samples/wheel3";
		}

        /// <summary>
        /// Turbo doubles both motor speed and torque on both joints. With the front wheel spinning
        /// at 3, GetTorque gives 190, so the front gets 190 and the back 95; with turbo these
        /// become 380 and 190.
        /// </summary>
        protected override void ApplyTorque(float motorSpeed, bool turbo)
        {
            int multiplier = 1;
            if (turbo)
            {
                multiplier = 2;
            }
            GetDriveJoint().MotorSpeed = motorSpeed * multiplier;
            GetDriveJoint().MaxMotorTorque = GetTorque() * multiplier;
            _springBack.MotorSpeed = motorSpeed * multiplier;
            _springBack.MaxMotorTorque = (GetTorque() / 2) * multiplier;
        }
    }
}
