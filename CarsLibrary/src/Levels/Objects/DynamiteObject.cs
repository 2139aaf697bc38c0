/*
 * Larger dynamite that hits whichever car touches it. Prize's collision handler records the car.
 * Update then plays a sound once and calls Apply on every frame until about 100 ms of frame time
 * has built up, and after that marks the object applied. Apply pushes the car's tracking body and
 * calls HitByDynamite. While the blast is running, Draw shows the bang image instead of the
 * sprite, and once a car is set the floating message is updated every frame.
 */
using CarsLibrary.Cars;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    class DynamiteObject : Prize
    {
        double _appliedTime;
        private Texture2D _bangText;
        private bool soundPlayed;

        public DynamiteObject(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            _bangText = content.Load<Texture2D>("Samples/bang");

        }

        /// <summary>
        /// This replaces Prize.Update without calling it, so CanAddPowerUp is never checked and the
        /// hit applies to any car.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (_car != null && !_applied)
            {
                // _appliedTime grows only after each Apply. At 16 ms per frame, Apply runs at
                // totals 0, 16, …, 96, which is seven impulses, before the total reaches 112 and
                // the blast ends.
                if (_appliedTime < 100)
                {
                    if (!soundPlayed)
                    {
                        soundPlayed = true;
                        Sound.PlayPowerup4();
                    }
                    Apply(_car);
                    _appliedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                }
                else
                {

                    _applied = true;
                }
            }
            if (_car != null)
            {
                UpdateMessage(gameTime);
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            if (_car != null && !_applied)
            {
                // The bang texture is moved left by half its width in display pixels, then drawn
                // with the body's rotation and the box origin.
                sb.Draw(_bangText, ConvertUnits.ToDisplayUnits(_body.Position) - new Vector2(_bangText.Width / 2, 0), null, Color.White, _body.Rotation, _box.Origin, _scale, SpriteEffects.None, 0);
            }
            else
            {
                base.Draw(sb);
            }

        }

        protected override void Apply(BaseCar car)
        {
            // The impulse is mostly along negative Y with a small positive X part. It is applied
            // again on every frame of the blast.
            car.GetTrackingBody().ApplyLinearImpulse(new Vector2(0.5f, -100));
            car.HitByDynamite();

        }

        public override string GetSpriteName()
        {
            return "Samples/Prize/dynamiteBig";
        }

        protected override string GetMessageTextureName()
        {
            return "Samples/Prize/boom";
        }

        public override string TagName()
        {
            // Its own tag, so that it is not read back as a plain Dynamite pick-up.
            return "big_dynamite";
        }
    }
}
