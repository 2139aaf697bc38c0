/*
 * An on-screen button for the player car's turbo. It draws its own texture and then a gear icon
 * shifted to its lower left. It reports a press on a left mouse press or while either Ctrl key is
 * held, and passes the action to the car returned by the static Level.GetPlayerCar.
 */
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
    public class TurboControl : BaseControl
    {
        public TurboControl(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            secondTexture = content.Load<Texture2D>("Samples/Prize/gear");
            // The base constructor has already set _texture. The offset is in unscaled texture
            // pixels: a 150 by 90 texture puts the gear 100 px left of position and 30 px below
            // it.
            secondPosition = new Vector2(position.X - _texture.Width / 1.5f, position.Y + _texture.Height / 3);
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            sb.Draw(secondTexture,
                                secondPosition,
                                null,
                                Color.White,
                                0f,
                                Vector2.Zero,
                                _scale,
                                SpriteEffects.None,
                                0f);
        }

        public override bool IsPressed(InputHelper input)
        {
            return input.IsLeftMousePressed();
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            // Checks the live keyboard state, so holding Ctrl keeps this true frame after frame.
            return Keyboard.GetState().IsKeyDown(Keys.LeftControl) || Keyboard.GetState().IsKeyDown(Keys.RightControl);
        }

        public override void StopAction(GameTime gameTime)
        {
        }

        public override void PerformAction(GameTime gameTime)
        {
            // Skips the action while no player car has been set through Level.SetPlayerCar.
            if (Levels.Level.GetPlayerCar() != null)
            {
                Levels.Level.GetPlayerCar().StartTurbo();
            }
        }
                
        public override string GetTextureName()
        {
            return "bigDrop";
        }
    }
}
