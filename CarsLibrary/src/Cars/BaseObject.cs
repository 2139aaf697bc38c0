/*
 * Decides whether an object is horizontally on screen before drawing it. Draw(sb, camera) asks
 * IsVisible, which maps the tracking body's world position to screen space through the camera. The
 * object counts as visible only if it overlaps the viewport widened by Width on both sides, and
 * the answer is stored in visible. Subclasses supply Draw(sb), Width and GetTrackingBody; with the
 * defaults here there is no body, so nothing is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using CarsLibrary.DrawingSystem;
using FarseerPhysics.Dynamics;

namespace CarsLibrary.Cars
{
    public abstract class BaseObject
    {
        protected float _scale;
        protected bool visible;

        public void Draw(SpriteBatch sb, Camera2D camera)
        {
            if (IsVisible(sb, camera))
            {
                Draw(sb);
            }
        }

        public virtual bool IsVisible(SpriteBatch sb, Camera2D camera)
        {
            if (GetTrackingBody() != null)
            {
                Vector2 screenSpace = camera.ConvertWorldToScreen(GetTrackingBody().Position);
                // Only X is tested. With Width 100, a body at screen X -80 still passes because
                // -80 + 100 >= 0.
                if (screenSpace.X + Width >= 0)
                {
                    if (screenSpace.X <= sb.GraphicsDevice.Viewport.Width + Width)
                    {
                        visible = true;
                        return true;
                    }
                }
            }
            visible = false;
            return false;
        }

        public static bool IsVisible(SpriteBatch sb, Camera2D camera, Vector2 position, float width)
        {
            position = camera.ConvertWorldToScreen(position);
            if (position.X + width >= -50)
            {
                if (position.X <= sb.GraphicsDevice.Viewport.Width + 50)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void Draw(SpriteBatch sb)
        {
        }

		public virtual int Width { get { return 0; }}
		public virtual int Height { get { return 0; }}

        public virtual Body GetTrackingBody()
        {
            return null;
        }
    }
}
