/*
 * One half of a Replay/Exit button pair that shares a single keyboard focus. Replay starts focused
 * and Exit does not; ChangeFocus swaps the focus, and hovering either button moves the focus to
 * it. Both react only while visible, to a left click while hovered or an Enter press while
 * focused. Each must be linked to the other through SetExitControl and SetPlayControl before use.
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
    class Replay : BaseControl
    {
        Exit exitControl;
        public Replay(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            Visible = false;
            hasFocus = true;
        }

        public void SetExitControl(Exit e)
        {
            exitControl = e;
        }

        public void ChangeFocus()
        {
            // While hidden, focus stays where it is. While visible, exitControl is dereferenced
            // and must already be set.
            if (Visible)
            {
                if (hasFocus)
                {
                    hasFocus = false;
                    exitControl.hasFocus = true;
                }
                else
                {
                    hasFocus = true;
                    exitControl.hasFocus = false;
                }
            }
        }

        protected override void SetHover(bool v)
        {
            if (Visible)
            {
                Hover = v;
                if (v)
                {
                    hasFocus = true;
                    exitControl.hasFocus = false;
                }
            }
        }


        public override bool IsPressed(InputHelper input)
        {
            return Visible && Hover && input.IsLeftMousePressed();
        }

        public override bool IsKeyPressed(InputHelper input)
        {
            // Requiring focus means that, with the pair linked, Enter acts only on whichever of
            // Replay and Exit holds focus.
            return Visible && input.IsNewKeyPress(Keys.Enter) && hasFocus;
        }

        public override void PerformAction(GameTime gameTime)
        {
        }
        protected override bool IsActive()
        {
            // Counts as active while hovered or focused, so the focused button stays active
            // without the mouse over it.
            return Hover || hasFocus;
        }

        public override string GetTextureName()
        {
            return "replay";
        }
    }
}
