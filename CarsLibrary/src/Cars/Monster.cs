/*
 * Monster is a Jeep variant with large wheels, its own suspension and a self-righting push.
 * SetupSprings builds both wheel joints with their motors on. ApplyTorque then drives the drive
 * joint and the front joint with the same speed and torque, ignoring turbo and SpeedFactor.
 * CompensateRotation applies angular impulses while the body stays tipped. Torque is highest when
 * the drive wheel barely turns: 500 below an angular velocity of 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using CarsLibrary.ScreenSystem;
using System;
using FarseerPhysics.Factories;
using CarsLibrary.DrawingSystem;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Cars
{
    public class Monster : Jeep
    {
        public Monster(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            _springFront.MotorEnabled = true;
        }

        public Monster(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
            _springFront.MotorEnabled = true;
        }

        public override int GetRecoverYOffset()
        {
            return 6;
        }

        /// <summary>
        /// The car is pushed back only while Wrap leaves its rotation between -2.3 and -0.7 and it
        /// is neither finished nor recovering. timeUp counts how long that lasts. The impulse is
        /// the rotation's absolute value times 8, rising to times 15 after 3 seconds, so a rotation
        /// of -1.5 gives 12 and later 22.5. Leaving the range resets timeUp, so only an unbroken
        /// tilt reaches the stronger push.
        /// </summary>
        protected override void CompensateRotation(GameTime gt)
        {
            float rotation = Wrap(_car.Rotation, (float)Math.PI, (float)-Math.PI);
            if (!IsFinished && !IsRecovering && rotation < -0.7 && rotation > -2.3)
            {
                timeUp += gt.ElapsedGameTime;
                int power = 8;
                if (timeUp.TotalSeconds > 3)
                {
                    power = 15;
                }
                _car.ApplyAngularImpulse(Math.Abs(rotation) * power);
            }
            else
            {
                timeUp = TimeSpan.Zero;
            }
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
				torque = 500;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 5f)
			{
				torque = 290;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 10f)
			{
				torque = 240;
			}
			else if (Math.Abs(GetDriveWheel().AngularVelocity) < 25f)
			{
				torque = 130;
			}
			return torque;
		}

		protected override void ApplyTorque(float motorSpeed, bool turbo)
		{
            GetDriveJoint().MotorSpeed = motorSpeed;
			GetDriveJoint().MaxMotorTorque = GetTorque();
			_springFront.MotorSpeed = motorSpeed;
			_springFront.MaxMotorTorque = GetTorque();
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

		public override CarType GetCarType()
		{
			return CarType.Coupe;
		}

		protected override Vector2 GetBackWheelPosition()
		{
			return new Vector2(_car.Position.X - 0.8f, _car.Position.Y + 3.9f);
		}

		protected override Vector2 GetFrontWheelPosition()
		{
			return new Vector2(_car.Position.X + 6.2f, _car.Position.Y + 3.6f);
		}

		public override string GetCarSpriteName()
		{
			return "Samples/monster_truck";
		}

		public override string GetWheelSpriteName()
		{
			return "Samples/big_wheel";
		}

		/// <summary>
		/// Wheels use a circle of radius 1.7 and density 0.8.
		/// </summary>
		protected override CircleShape GetWheelShape()
		{
			return new CircleShape(1.7f, 0.8f);
		}

        protected override void SetupMass()
        {
            _car.LocalCenter = new Vector2(1.4f, 1f);
            _car.Mass = 40;
            _wheelFront.Mass = 20;
            _wheelFront.Friction = 5.9f;
            _wheelBack.Friction = 5.9f;
            _wheelBack.Mass = 20;
        }

        /// <summary>
        /// Both joints share the axis (0, -1.2) and are added to _world. The back joint is soft
        /// (frequency 4, damping 0.5) and the front stiff (frequency 20, damping 5). The 800 torque
        /// limit holds until ApplyTorque replaces it.
        /// </summary>
        protected override void SetupSprings()
        {
            Vector2 axis = new Vector2(0f, -1.2f);
            _springBack = new WheelJoint(_car, _wheelBack, _wheelBack.Position, axis, true);
            _springBack.MotorSpeed = 0f;
            _springBack.MaxMotorTorque = 800f;
            _springBack.MotorEnabled = true;
            _springBack.Frequency = 4f;
            _springBack.DampingRatio = 0.5f;
            _world.AddJoint(_springBack);
            _springFront = new WheelJoint(_car, _wheelFront, _wheelFront.Position, axis, true);
            _springFront.MotorSpeed = 0f;
            _springFront.MaxMotorTorque = 800f;
            _springFront.MotorEnabled = true;
            _springFront.Frequency = 20;
            _springFront.DampingRatio = 5f;
            _world.AddJoint(_springFront);
        }
    }
}
