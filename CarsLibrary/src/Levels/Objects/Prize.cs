/*
 * Base class for items a car collects in a level. The first accepted car contact records the car
 * and the message's start point. Each Update then calls the subclass's Apply while the car can
 * take a power-up, and moves and fades a message texture. Subclasses set _applied to stop further
 * Apply calls. Draw shows the prize sprite until a car is recorded, and after that only the
 * message.
 */
using System;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CarsLibrary.DrawingSystem;
using FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using CarsLibrary.Cars;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Levels.Objects
{
    abstract class Prize : Box
    {

        /// <summary>
        /// Null until the first accepted car contact, and never cleared in this class.
        /// </summary>
        protected BaseCar _car;
        protected bool _applied;
        /// <summary>
        /// Starts at 220, goes down in UpdateMessage and is held at 0.
        /// </summary>
        private int _messageAlpha = 220;
        private Texture2D _message;
        protected Vector2 _messagePosition;
        private Vector2 _startPosition;
        protected abstract string GetMessageTextureName();

        public Prize(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            _body.OnCollision += new OnCollisionEventHandler(_body_OnCollision);
            // GetMessageTextureName is virtual and is called from this constructor. Overrides
            // therefore run before the subclass constructor body, and may only return values that
            // do not depend on it.
            _message = content.Load<Texture2D>(GetMessageTextureName());
        }

        protected virtual bool IsForPlayer()
        {
            return false;
        }

        /// <summary>
        /// In Farseer, returning false skips the contact response, so cars pass through the prize.
        /// Returning true keeps normal collision with bodies that are not cars.
        /// </summary>
        bool _body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (_applied)
                return false;

            if (fixtureA.Body.UserData is BaseCar || fixtureB.Body.UserData is BaseCar)
            {
                if (_car == null)
                {
                    BaseCar car = null;
                    // Disable is called before the checks below. A car that is then rejected still
                    // triggers it and leaves _car null, so later contacts call it again.
                    Disable();
                    if (fixtureA.Body.UserData is BaseCar)
                    {
                        car = fixtureA.Body.UserData as BaseCar;
                    }
                    else
                    {
                        car = fixtureB.Body.UserData as BaseCar;
                    }
                    // && binds tighter than ||. So this is (player-only prize and a non-player
                    // car) or (a car that cannot add a power-up touching Drop, Dynamite or Turbo).
                    // DynamiteObject is not in that list.
                    if (IsForPlayer() && (!car.IsPlayer) || (!car.CanAddPowerUp && (this is Drop || this is Dynamite || this is Turbo)))
                    {
                        return false;
                    }

                    _car = car;
                    // The message starts half a prize height above the body, in simulation units.
                    _messagePosition = _body.Position - new Vector2(0, HalfHeight);
                    // The start is kept so UpdateMessage can measure how far the message has moved
                    // in total.
                    _startPosition = _messagePosition;
                }
                return false;
            }
            return true;
        }

        protected abstract void Apply(BaseCar car);

        public override void Update(GameTime gameTime)
        {
            if (_car != null && !_applied && _car.CanAddPowerUp)
            {
                Apply(_car);
            }
            if (_car != null)
            {
                UpdateMessage(gameTime);
            }
        }

        protected void UpdateMessage(GameTime gameTime)
        {
            // Movement is 0.01 simulation units per whole elapsed millisecond along negative Y, so
            // a 16 ms frame moves it 0.16.
            Vector2 pos = _messagePosition - new Vector2(0, 0.01f * (int)gameTime.ElapsedGameTime.TotalMilliseconds);
            if (_messageAlpha > 0)
            {
                // Alpha drops by twice the whole-number distance from the start. At 0.16 per frame
                // the cast gives 0 for the first six frames, then 1, then larger amounts, so the
                // fade speeds up. The value can go below zero. The next call sets it to 0, and
                // DrawMessage skips values that are not positive.
                _messageAlpha -= 2 * (int)Math.Abs((_startPosition.Y - pos.Y));
            }
            else
            {
                _messageAlpha = 0;
            }

           
            _messagePosition = pos;
        }

        public override int GetActiveDistance()
        {
            return 100;
        }

        public override void Draw(SpriteBatch sb)
        {
            if (_car == null)
            {
                base.Draw(sb);
            }
            else
            {
                DrawMessage(sb);
            }
        
        }

        private void DrawMessage(SpriteBatch sb)
        {
            if (_message != null && _messageAlpha>0)
            {
                // The message is drawn with no rotation, using the prize sprite's origin and scale
                // and the faded alpha.
                sb.Draw(_message, ConvertUnits.ToDisplayUnits(_messagePosition), null, new Color(255, 255, 255, _messageAlpha), 0, _box.Origin, _scale, SpriteEffects.None, 0);
            }
        }
    }
}
