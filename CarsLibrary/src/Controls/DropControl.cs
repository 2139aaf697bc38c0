/*
 * An on-screen button for the player car's block action. It draws its own texture with a prize
 * icon laid over its lower left. It reports a press on a left mouse press or while either Ctrl key
 * is held, and passes the action to the car returned by the static Level.GetPlayerCar.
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
    public class DropControl : BaseControl
    {
        public DropControl(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            secondTexture = content.Load<Texture2D>("Samples/Prize/bb50");
            // Base constructors run first, so _texture is already set here. The offset is in
            // unscaled texture pixels: a 130 by 80 texture puts the icon 100 px left of position
            // and 20 px below it.
            secondPosition = new Vector2(position.X - _texture.Width / 1.3f, position.Y + _texture.Height / 4);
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
            // Reads the live keyboard state, so this stays true on every frame that a Ctrl key is
            // held, not only on the first.
            return Keyboard.GetState().IsKeyDown(Keys.LeftControl) || Keyboard.GetState().IsKeyDown(Keys.RightControl);
        }

        public override void StopAction(GameTime gameTime)
        {
        }

        public override void PerformAction(GameTime gameTime)
        {
            // Skips the action while no car has been set through Level.SetPlayerCar, so the call
            // below never sees null.
            if (Levels.Level.GetPlayerCar() != null)
            {
                Levels.Level.GetPlayerCar().SetBlock();
            }
        }
                
        public override string GetTextureName()
        {
            return "bigDrop";
        }
    }
}
