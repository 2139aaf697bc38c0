/*
 * Holds fixed platform values as static methods: window-sized back buffer, display-to-simulation
 * unit ratio, variable time step, sprite scale, gravity, zoom and speed factor.
 * ConfigureResolution acts on the game object; the other methods only return constants.
 */
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.ScreenSystem
{
    public sealed class PlatformSettings
    {
        public PlatformSettings()
        {
        }

        // standard resolution
        public static void ConfigureResolution(FarseerPhysicsGame g)
        {
            g.Graphics.PreferredBackBufferWidth = g.Window.ClientBounds.Width;
            g.Graphics.PreferredBackBufferHeight = g.Window.ClientBounds.Height;
            // Multisampling asks for 4 samples, which every GL driver offers, not the 32 that
            // MonoGame asks for by default and that no device here can create.
            g.Graphics.PreparingDeviceSettings += (s, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;

            // Sets 16 display units per simulation unit, so Bike's 1.7 back-wheel offset spans
            // 27.2 pixels.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(16f);
            // With a variable step, Update runs once per frame with the real elapsed time instead
            // of a fixed interval.
            g.IsFixedTimeStep = false;
        }

        public static float GetScale()
        {
            // About two thirds.
            return 0.6666667f;
        }

        public static Vector2 GetGravity()
        {
            // Gravity points along positive Y with magnitude 11 and has no X part.
            return new Vector2(0f, 11f);
        }

        public static float GetZoom()
        {
            return 1.3f;
        }

		public static float GetSpeedFactor()
		{
			return  1.2f;
		}
    }
}
