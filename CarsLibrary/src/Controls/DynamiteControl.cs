/*
 * An on-screen button for the player car's dynamite action. It draws its own texture and then a
 * dynamite icon shifted to its lower left. It reports a press on a left mouse press or while
 * either Ctrl key is held, and passes the action to the car returned by the static
 * Level.GetPlayerCar.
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
    public class DynamiteControl : BaseControl
    {
        public DynamiteControl(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            secondTexture = content.Load<Texture2D>("Samples/Prize/dynamiteBig");
            // _texture was set by the base constructor, which runs before this body. The offset
            // uses unscaled texture pixels: a 140 by 100 texture puts the icon 100 px left of
            // position and 20 px below it.
            secondPosition = new Vector2(position.X - _texture.Width / 1.4f, position.Y + _texture.Height / 5);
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
            // Polls the current keyboard state, so a held Ctrl key counts as a press on every
            // frame.
            return Keyboard.GetState().IsKeyDown(Keys.LeftControl) || Keyboard.GetState().IsKeyDown(Keys.RightControl);
        }

        public override void StopAction(GameTime gameTime)
        {
        }

        public override void PerformAction(GameTime gameTime)
        {
            // Does nothing until a player car has been registered with Level.SetPlayerCar.
            if (Levels.Level.GetPlayerCar() != null)
            {
                Levels.Level.GetPlayerCar().SetDynamite();
            }
        }
                
        public override string GetTextureName()
        {
            return "bigDrop";
        }
    }
}
