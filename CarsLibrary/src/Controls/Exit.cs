/*
 * The Exit half of the Replay/Exit pair. It inherits Replay's visibility, click and Enter
 * handling, but it starts without focus. Hovering it takes focus away from the linked Replay,
 * which must first be supplied through SetPlayControl.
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
    class Exit : Replay
    {
        Replay playControl;
        public Exit(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            hasFocus = false;
        }

        protected override void SetHover(bool v)
        {
            if (Visible)
            {
                Hover = v;
                // Moving focus here lets Enter act on this button. playControl is dereferenced, so
                // it must be set before any visible hover.
                if (v)
                {
                    hasFocus = true;
                    playControl.hasFocus = false;
                }
            }
        }

        public void SetPlayControl(Replay p)
        {
            playControl = p;
        }

        public override string GetTextureName()
        {
            return "menu200";
        }
    }
}
