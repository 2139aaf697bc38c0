using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using CarsLibrary.DrawingSystem;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// A screen with its own physics world and camera: the world is made when the screen loads and
	/// stepped by the frame time while the screen has the focus; the camera is updated each frame
	/// while camera control is enabled. Escape or Back leaves the screen.
	/// </summary>
	public class PhysicsGameScreen : GameScreen
	{
		/// <summary>
		/// The longest step the world takes, so a long frame (such as one that loaded part of a
		/// level) does not become one huge step.
		/// </summary>
		private const float MaxStep = 1f / 30f;

		protected PhysicsGameScreen()
		{
			TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

		public World World { get; private set; }

		public Camera2D Camera { get; private set; }

		/// <summary>
		/// While set, the screen updates its camera each frame (so it follows its tracking body).
		/// </summary>
		public bool EnableCameraControl { private get; set; }

		/// <summary>
		/// Makes a new world without gravity (a screen that simulates sets its own) and a camera
		/// over the window.
		/// </summary>
		public override void LoadContent()
		{
			World = new World(Vector2.Zero);
			Camera = new Camera2D(ScreenManager.GraphicsDevice);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			if (!otherScreenHasFocus && !coveredByOtherScreen)
			{
				World.Step(Math.Min((float)gameTime.ElapsedGameTime.TotalSeconds, MaxStep));
			}
			if (EnableCameraControl)
			{
				Camera.Update();
			}
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}

		public override void HandleInput(InputHelper input, GameTime gameTime)
		{
			if (input.IsMenuCancel())
			{
				ExitScreen();
			}
		}
	}
}
