/*
 * Specialises Roadster with its own speed multiplier, masses, wheel offsets, sprites and horn,
 * plus a torque curve and a Draw override. GetTorque reads the drive wheel's spin rate on each
 * call and returns more torque the slower it spins, while Draw places the body and both wheels on
 * screen from their physics bodies.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;

using CarsLibrary.ScreenSystem;
using CarsLibrary.Levels;

namespace CarsLibrary.Cars
{
	public class Vintage : Roadster
	{
        public Vintage(World w, float scale, ContentManager content, Vector2 position) :
            base(w, scale, content, position)
        {
        }

        public Vintage(float scale, ContentManager content, Vector2 position) : base(scale, content, position)
        {
        }

        protected override float SpeedFactor()
        {
            // 20% above the inherited platformSpeedFactor.
            return 1.2f * platformSpeedFactor;
        }

		protected override void SetupMass()
		{
			_car.LocalCenter = new Vector2(0, 0);
			// Total mass 27: body 20, front wheel 5, back wheel 2; the front wheel also grips far
			// harder, 4.9 against 0.9.
			_car.Mass = 20f;
            _wheelFront.Mass = 5f;
            _wheelFront.Friction = 4.9f;
			_wheelBack.Friction = 0.9f;
			_wheelBack.Mass = 2f;
		}

        protected override float GetTorque()
        {
            // Bands on the absolute angular velocity of GetDriveWheel(): below 1 gives 200, below
            // 5 gives 190, below 10 gives 140, below 25 gives 130, and 25 or more keeps 120. For
            // example, -7 has absolute value 7, fails the first two tests and returns 140.
            int torque = 120;
            if (Math.Abs(speed) >= 0f)
            {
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
            }
            return torque;
        }

        protected override Vector2 GetFrontWheelStaticPos()
        {
            // Front and back static positions share Y = 44 and sit 93 apart in X.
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
            return CarType.Vintage;
        }

        protected override Vector2 GetBackWheelPosition()
        {
            return new Vector2(_car.Position.X - 1.4f, _car.Position.Y + 1f);
        }

        protected override Vector2 GetFrontWheelPosition()
        {
            return new Vector2(_car.Position.X + 3.3f, _car.Position.Y + 1f);
        }

        public override string GetCarSpriteName()
        {
            return "Samples/vintage";
        }

        public override string GetWheelSpriteName()
        {
            return "Samples/wheel10";
        }
        public override void Draw(SpriteBatch sb)
        {
            // Draws the body first, then the back wheel, then the front wheel, all with the same
            // _scale, white tint, no flip and layer depth 0. ToDisplayUnits turns simulation
            // positions into screen positions; with the 16:1 ratio from
            // PlatformSettings.ConfigureResolution, a body at (2, 3) draws at (32, 48).
            sb.Draw(_carSprite.Texture,
                            ConvertUnits.ToDisplayUnits(_car.Position),
                            null,
                            Color.White,
                            _car.Rotation,
                            _carSprite.Origin,
                            _scale,
                            SpriteEffects.None,
                            0);

            // Both wheels share one texture and origin and differ only in position and rotation.
            sb.Draw(
                    _wheelSprite.Texture,
                    ConvertUnits.ToDisplayUnits(_wheelBack.Position),
                    null,
                    Color.White,
                    _wheelBack.Rotation,
                    _wheelSprite.Origin,
                    _scale,
                    SpriteEffects.None,
                    0);

            sb.Draw(
                    _wheelSprite.Texture,
                    ConvertUnits.ToDisplayUnits(_wheelFront.Position),
                    null,
                    Color.White,
                    _wheelFront.Rotation,
                    _wheelSprite.Origin,
                    _scale,
                    SpriteEffects.None,
                    0);
        }
	}
}
