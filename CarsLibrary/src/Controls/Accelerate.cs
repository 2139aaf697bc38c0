/*
 * Accelerate is a button that drives the player car forward. It counts as pressed when the left
 * mouse button is held over it or the Right or Up key is down. While pressed, PerformAction calls
 * Accelerate on the player car; otherwise StopAction calls ReleaseAccelerate. Both do nothing when
 * there is no player car.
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
    public class Accelerate : BaseControl
    {
        public Accelerate(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        /// <summary>
        /// Hover is checked in BaseControl.IsActive, not here.
        /// </summary>
        public override bool IsPressed(InputHelper input)
        {
            return input.IsLeftMousePressed();
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            return input.KeyboardState.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Right) || input.KeyboardState.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Up);
        }

        public override void StopAction(GameTime gameTime)
        {
            if (Level.GetPlayerCar() != null)
            {
                Level.GetPlayerCar().ReleaseAccelerate();
            }
        }

        public override void PerformAction(GameTime gameTime)
        {
            if (Level.GetPlayerCar() != null)
            {
                Level.GetPlayerCar().Accelerate(gameTime);
            }
        }

        public override string GetTextureName()
        {
            return "roundBlue";
        }
    }
}
