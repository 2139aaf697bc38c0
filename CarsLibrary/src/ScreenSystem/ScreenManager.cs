using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using CarsLibrary.State;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// Keeps the stack of screens, the last added on top. Every screen is updated each frame, the
	/// topmost screen that is transitioning on or active gets the input, and the screens that are
	/// not hidden are drawn bottom up. A screen below a non-popup screen is covered.
	/// </summary>
	public class ScreenManager : DrawableGameComponent
	{
		private static IStateListener _listener;

		private readonly List<GameScreen> _screens = new List<GameScreen>();
		/// <summary>
		/// This frame's copy of the stack, so screens may be added or removed while it is walked.
		/// </summary>
		private readonly List<GameScreen> _screensToUpdate = new List<GameScreen>();
		private readonly InputHelper _input;
		private bool _contentLoaded;

		public ScreenManager(Game game)
			: base(game)
		{
			// On the desktop the system mouse pointer serves as the cursor of every screen.
			game.IsMouseVisible = true;
			_input = new InputHelper(this);
		}

		/// <summary>
		/// The listener told the type name of the screen on top after each change of the stack.
		/// </summary>
		public static void SetListener(IStateListener listener)
		{
			_listener = listener;
		}

		public ContentManager Content
		{
			get { return Game.Content; }
		}

		public SpriteBatch SpriteBatch { get; private set; }

		public SpriteFonts Fonts { get; private set; }

		/// <summary>
		/// Screens added before the graphics device existed are loaded here.
		/// </summary>
		protected override void LoadContent()
		{
			SpriteBatch = new SpriteBatch(GraphicsDevice);
			Fonts = new SpriteFonts(Content);
			_contentLoaded = true;
			foreach (GameScreen screen in _screens)
			{
				screen.LoadContent();
			}
		}

		protected override void UnloadContent()
		{
			foreach (GameScreen screen in _screens)
			{
				screen.UnloadContent();
			}
		}

		/// <summary>
		/// Puts the screen on top and loads it. A screen still on the stack (a reused screen that
		/// is transitioning off) is moved to the top rather than added twice.
		/// </summary>
		public void AddScreen(GameScreen screen)
		{
			screen.ScreenManager = this;
			screen.Restart();
			if (_contentLoaded)
			{
				screen.LoadContent();
			}
			_screens.Remove(screen);
			_screensToUpdate.Remove(screen);
			_screens.Add(screen);
			NotifyTopScreen();
		}

		/// <summary>
		/// Does nothing for a screen that is not on the stack.
		/// </summary>
		public void RemoveScreen(GameScreen screen)
		{
			if (!_screens.Remove(screen))
			{
				return;
			}
			_screensToUpdate.Remove(screen);
			if (_contentLoaded)
			{
				screen.UnloadContent();
			}
			NotifyTopScreen();
		}

		/// <summary>
		/// Removes every screen above the topmost menu screen, top first.
		/// </summary>
		public void SetMenu()
		{
			int menuIndex = _screens.FindLastIndex(s => s is MenuScreen);
			if (menuIndex < 0)
			{
				return;
			}
			for (int i = _screens.Count - 1; i > menuIndex; i--)
			{
				RemoveScreen(_screens[i]);
			}
		}

		private void NotifyTopScreen()
		{
			if (_listener != null && _screens.Count > 0)
			{
				_listener.OnScreenChanged(_screens[_screens.Count - 1].GetType().Name);
			}
		}

		public override void Update(GameTime gameTime)
		{
			_input.Update();

			_screensToUpdate.Clear();
			_screensToUpdate.AddRange(_screens);
			bool otherScreenHasFocus = false;
			bool coveredByOtherScreen = false;

			while (_screensToUpdate.Count > 0)
			{
				GameScreen screen = _screensToUpdate[_screensToUpdate.Count - 1];
				_screensToUpdate.RemoveAt(_screensToUpdate.Count - 1);

				screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

				if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
				{
					if (!otherScreenHasFocus)
					{
						screen.HandleInput(_input, gameTime);
						otherScreenHasFocus = true;
					}
					if (!screen.IsPopup)
					{
						coveredByOtherScreen = true;
					}
				}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			foreach (GameScreen screen in _screens)
			{
				if (screen.ScreenState != ScreenState.Hidden)
				{
					screen.Draw(gameTime);
				}
			}
		}
	}
}
