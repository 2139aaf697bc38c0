/*
 * Beetle is a front-wheel-drive car: the drive joint and the drive wheel are both the front ones,
 * and the base class uses them with GetTorque and SpeedFactor to push the car. The remaining
 * members are fixed numbers: masses and friction, wheel offsets from the body, sprite positions,
 * horn, car type and sprite names.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using CarsLibrary.ScreenSystem;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Cars
{
    public class Beetle : BaseCar
    {
        public Beetle(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public Beetle(float scale, ContentManager content, Vector2 position)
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

        /// <summary>
        /// The driven front wheel is heavier than the back and grips over five times harder
        /// (friction 4.9 against 0.9). The body's centre of mass sits at its origin.
        /// </summary>
        protected override void SetupMass()
        {
            _car.LocalCenter = new Vector2(0f, 0f);
            _car.Mass = 15;
            _wheelFront.Mass = 5;
            _wheelFront.Friction = 4.9f;
            _wheelBack.Friction = 0.9f;
            _wheelBack.Mass = 2;
        }

        protected override float SpeedFactor()
        {
            return 1.1f * platformSpeedFactor;
        }

        /// <summary>
        /// Torque falls as the front wheel spins faster, stepping on its absolute angular velocity:
        /// 280 below 1, 250 below 5, 220 below 10, 210 below 25, and the base 200 from 25 up. For
        /// example, a wheel turning at -3 gives 250.
        /// </summary>
        protected override float GetTorque()
        {
            int torque = 200;
            if (Math.Abs(speed) < 0)
            {
                return torque;
            }
            if (Math.Abs(GetDriveWheel().AngularVelocity) < 1f)
            {
                torque = 280;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 5f)
            {
                torque = 250;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 10f)
            {
                torque = 220;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 25f)
            {
                torque = 210;
            }
            return torque;
        }

        protected override Vector2 GetFrontWheelStaticPos()
        {
            return new Vector2(92, 40);
        }

        protected override Vector2 GetBackWheelStaticPos()
        {
            return new Vector2(14, 40);
        }

        protected override HornType GetHornType()
        {
            return HornType.Horn1;
        }

        public override CarType GetCarType()
        {
            return CarType.Beetle;
        }

        /// <summary>
        /// The back wheel sits 1.25 behind the body position and the front wheel 2 ahead, a
        /// wheelbase of 3.25, with Y offsets of 1.5 and 1.4.
        /// </summary>
        protected override Vector2 GetBackWheelPosition()
        {
            return new Vector2(_car.Position.X - 1.25f, _car.Position.Y + 1.5f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 2f, _car.Position.Y + 1.4f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/beetle";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/wheel4";
        }
    }
}
