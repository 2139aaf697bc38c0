/*
 * A button, hidden at first, that asks the player car to recover when clicked or while Enter is
 * held. It stores the camera passed to its constructor.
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
    class RecoverControl : BaseControl
    {
        Camera2D _camera;
        public RecoverControl(World w, float scale, ContentManager content, Vector2 position, Camera2D camera)
            : base(w, scale, content, position)
        {
            _camera = camera;
            // Starts hidden, so it only shows once other code sets Visible.
            Visible = false;
        }

        public override bool IsPressed(InputHelper input)
        {
            return input.IsLeftMousePressed();
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            // Uses the live key state, so this stays true on every frame that Enter is held.
            return Keyboard.GetState().IsKeyDown(Keys.Enter);
        }

        public override string GetTextureName()
        {
            return "eject";
        }

        public override void PerformAction(GameTime gameTime)
        {
            // Skips the action while no player car has been registered through Level.SetPlayerCar.
            if (Levels.Level.GetPlayerCar() != null)
            {
                Levels.Level.GetPlayerCar().Recover();
            }
        }
    }
}
