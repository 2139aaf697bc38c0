/*
 * Jeep is a car whose two wheel joints both carry motors. Its constructor and EnableMotor switch
 * the motors on, and ApplyTorque feeds them the speed and torque the base class asks for, scaled
 * by turbo and SpeedFactor. UnblockWheels is overridden to do nothing, and Bus and Monster inherit
 * that. The other members fix mass, wheel offsets and sprites.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using CarsLibrary.ScreenSystem;
using CarsLibrary.Levels;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Cars
{
    public class Jeep : BaseCar
    {
        public Jeep(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // This relies on the base constructor having already created _springFront.
            _springFront.MotorEnabled = true;
        }

        public Jeep(float scale, ContentManager content, Vector2 position)
            : base(scale, content, position)
        {
        }

        protected override void SetupMass()
        {
            // The centre of mass is moved 0.6 along X from the body's origin. The body weighs 30,
            // the front wheel 6 and the back wheel 4.
            _car.LocalCenter = new Vector2(0.6f, 0f);
            _car.Mass = 30;
            _wheelFront.Mass = 6;
            _wheelFront.Friction = 1.2f;
            _wheelBack.Friction = 1.2f;
            _wheelBack.Mass = 4;
        }

        protected override void UnblockWheels()
        {
        }

        protected override void EnableMotor()
        {
            _springFront.MotorEnabled = true;
            _springBack.MotorEnabled = true;
        }

        /// <summary>
        /// The drive joint gets speed and torque scaled by turbo and SpeedFactor. _springFront then
        /// gets the same speed but a third of the torque, without SpeedFactor, so a torque of 200
        /// gives it about 66.7, doubled with turbo. If GetDriveJoint returns _springFront, these
        /// later lines overwrite its torque.
        /// </summary>
        protected override void ApplyTorque(float motorSpeed, bool turbo)
        {
            int multiplier = 1;
            if (turbo)
            {
                multiplier = 2;
            }
            GetDriveJoint().MotorSpeed = motorSpeed * multiplier * SpeedFactor();
            GetDriveJoint().MaxMotorTorque = GetTorque() * multiplier * SpeedFactor();
            _springFront.MotorSpeed = motorSpeed * multiplier * SpeedFactor();
            _springFront.MaxMotorTorque = (GetTorque() / 3) * multiplier;
        }

        protected override Vector2 GetFrontWheelStaticPos()
        {
            return new Vector2(100, 49);
        }

        protected override Vector2 GetBackWheelStaticPos()
        {
            return new Vector2(12, 49);
        }

        public override CarType GetCarType()
        {
            return CarType.Jeep;
        }

        protected override Vector2 GetBackWheelPosition()
        {
            return new Vector2(_car.Position.X - 1.3f, _car.Position.Y + 1.9f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 2.4f, _car.Position.Y + 1.8f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/jeep";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/wheel4";
        }
    }
}
