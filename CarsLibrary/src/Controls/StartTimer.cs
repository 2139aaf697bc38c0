/*
 * A non-interactive 3-2-1 countdown. Update adds up elapsed game time and advances the count every
 * 2000 ms with a tick sound. After the third step it plays the start sound and sets IsOver. Draw
 * shows the image for the current count and draws nothing once IsOver is set. Reset returns it to
 * the first step so it can run again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using CarsLibrary.ScreenSystem;
using CarsLibrary.DrawingSystem;

namespace CarsLibrary.Controls
{
    class StartTimer : BaseControl
    {
        /// <summary>
        /// Steps completed: 0 shows "3", 1 shows "2", 2 shows "1", and 3 ends the countdown.
        /// </summary>
        int count = 0;
        TimeSpan turnTime = TimeSpan.Zero;
        Texture2D text2;
        Texture2D text1;
        public StartTimer(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            Visible = true;
            // Loads the first image from the button folder under the name returned by
            // GetTextureName.
            _texture = content.Load<Texture2D>("Samples/Buttons/" + GetTextureName());

            text2 = content.Load<Texture2D>("Samples/Buttons/2");
            text1 = content.Load<Texture2D>("Samples/Buttons/1");
        }

        public void Reset()
        {
            IsOver = false;
            turnTime = TimeSpan.Zero;
            count = 0;
        }

        public bool IsOver
        {
            get;
            private set;
        }

        public override void Update(GameTime gameTime)
        {
            // True only on the first Update after construction or Reset, so the first tick sounds
            // at once. Later resets of turnTime happen with count above zero, so they don't repeat
            // it.
            if (count == 0 && turnTime == TimeSpan.Zero)
            {
                Sound.PlayTimer();
            }

            // Time is added only in the else branch, so the frame that crosses 2000 ms adds
            // nothing. At 16 ms per frame each step takes 126 Updates, so IsOver turns true about
            // six seconds after the first call.
            if (turnTime.TotalMilliseconds >= 2000)
            {
                count++;
                turnTime = TimeSpan.Zero;

                if (count >= 3)
                {
                    Sound.PlayStart();
                    IsOver = true;
                }
                else
                {
                    Sound.PlayTimer();
                }
            }
            else
            {
                turnTime += gameTime.ElapsedGameTime;
            }
        }

        public override bool IsPressed(InputHelper input)
        {
            return false;
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            return false;
        }

        public override void PerformAction(GameTime gameTime)
        {
        }
        protected override bool IsActive()
        {
            return false;
        }

        public override string GetTextureName()
        {
            return "3";
        }

        public override void Draw(SpriteBatch sb)
        {
            if (!IsOver)
            {
                Color c = Color.White;
                Texture2D t = _texture;
                if (count == 1)
                {
                    t = text2;
                }

                if (count == 2)
                {
                    t = text1;
                }

                sb.Draw(t,
                                Position,
                                null,
                                c,
                                0f,
                                Vector2.Zero,
                                _scale,
                                SpriteEffects.None,
                                0f);
            }
        }
    }
}
