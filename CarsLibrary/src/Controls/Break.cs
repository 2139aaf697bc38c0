/*
 * Break is a button that calls Back on the player car while pressed and ReleaseBreak otherwise,
 * doing neither when there is no player car. It counts as pressed when the left mouse button is
 * held over it or Left, Down or Space is down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Input.Touch;
using CarsLibrary.ScreenSystem;
using CarsLibrary.Cars;
using CarsLibrary.Levels;

namespace CarsLibrary.Controls
{
    public class Break : BaseControl
    {
        public Break(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public override bool IsPressed(InputHelper input)
        {
            return input.IsLeftMousePressed();
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            // Keys are read from Keyboard.GetState at call time, three times, rather than from the
            // InputHelper's KeyboardState as in Accelerate.
            return Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Left) || Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Down) || Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Space);
        }

        public override void PerformAction(GameTime gameTime)
        {
            if (Level.GetPlayerCar() != null)
            {
                Level.GetPlayerCar().Back(gameTime);
            }
        }

        public override void StopAction(GameTime gameTime)
        {
            if (Level.GetPlayerCar() != null)
            {
                Level.GetPlayerCar().ReleaseBreak();
            }
        }

        public override string GetTextureName()
        {
            return "roundBlue";
        }
    }
}
