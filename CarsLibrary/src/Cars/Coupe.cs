/*
 * Defines a coupe that reuses Jeep's two-joint drive and changes only its tuning: speed factor,
 * mass and friction, a torque table, wheel placement, horn, type and sprite names.
 * Jeep.ApplyTorque reads SpeedFactor and GetTorque on each call. The 1.05 factor therefore scales
 * motor speed and drive-joint torque, while the front joint gets a third of the unscaled torque.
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
    /// Jeep-based car with a forward-shifted centre of mass and 5% extra speed.
    /// </summary>
    public class Coupe : Jeep
    {
        /// <summary>
        /// Both constructors only forward to Jeep; the World overload also turns the front motor on
        /// there.
        /// </summary>
        public Coupe(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public Coupe(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            // With a platform factor of 1, a motor speed of 10 becomes 10.5 in Jeep.ApplyTorque.
            return 1.05f * platformSpeedFactor;
        }

        protected override void SetupMass()
        {
            // Centre of mass 0.35 forward of the body origin makes the car less likely to tip
            // backwards.
            _car.LocalCenter = new Vector2(0.35f, 0f);
            // Body 20, front wheel 5, rear wheel 2; the front wheel grips far harder, 4.9 against
            // 0.9.
            _car.Mass = 20;
            _wheelFront.Mass = 5;
            _wheelFront.Friction = 4.9f;
            _wheelBack.Friction = 0.9f;
            _wheelBack.Mass = 2;
        }

        /// <summary>
        /// Torque steps: 240 below 1, 220 below 5, 190 below 10, 180 both below 25 and above.
        /// </summary>
        protected override float GetTorque()
        {
            int torque = 180;
            if (Math.Abs(speed) < 0)
            {
                return torque;
            }
            // Example: a drive wheel turning at -7 rad/s has magnitude 7, fails the first two
            // tests and gets 190, so Jeep.ApplyTorque gives the front joint about 63.3.
            if (Math.Abs(GetDriveWheel().AngularVelocity) < 1f)
            {
                torque = 240;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 5f)
            {
                torque = 220;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 10f)
            {
                torque = 190;
            }
            else if (Math.Abs(GetDriveWheel().AngularVelocity) < 25f)
            {
                torque = 180;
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

        public override CarType GetCarType()
        {
            return CarType.Coupe;
        }

        protected override Vector2 GetBackWheelPosition()
        {
            // World offsets put the rear wheel 1.3 behind and 1.7 below the body origin and the
            // front 2.6 ahead and 1.6 below, a wheelbase of 3.9.
            return new Vector2(_car.Position.X - 1.3f, _car.Position.Y + 1.7f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 2.6f, _car.Position.Y + 1.6f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/cupe";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/wheel4";
        }
    }
}
