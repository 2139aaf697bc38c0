using System;
using Microsoft.Xna.Framework;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// One layer of the screen stack kept by the ScreenManager. A screen transitions on when it
	/// arrives or is uncovered, transitions off when a non-popup screen covers it or it exits, and
	/// is hidden (not drawn) once fully covered. An exiting screen removes itself when its
	/// transition off ends.
	/// </summary>
	public abstract class GameScreen
	{
		/// <summary>
		/// 0 when fully on, 1 when fully off.
		/// </summary>
		private float _transitionPosition = 1f;
		private bool _isExiting;

		protected GameScreen()
		{
			ScreenState = ScreenState.TransitionOn;
		}

		/// <summary>
		/// A popup lies over the screens below without covering them, so they stay drawn and
		/// keep transitioning on, though they lose the input.
		/// </summary>
		public bool IsPopup { get; protected set; }

		protected TimeSpan TransitionOnTime { get; set; }

		protected TimeSpan TransitionOffTime { get; set; }

		public ScreenState ScreenState { get; private set; }

		/// <summary>
		/// 1 when the screen is fully on, falling to 0 as it transitions off.
		/// </summary>
		public float TransitionAlpha
		{
			get { return 1f - _transitionPosition; }
		}

		public ScreenManager ScreenManager { get; internal set; }

		/// <summary>
		/// The screen wants a pointer shown (the desktop shows the system mouse pointer always).
		/// </summary>
		public bool HasCursor { get; set; }

		/// <summary>
		/// The screen wants an on-screen stick on touch devices (none is drawn on the desktop).
		/// </summary>
		public bool HasVirtualStick { get; set; }

		public virtual void LoadContent()
		{
		}

		public virtual void UnloadContent()
		{
		}

		/// <summary>
		/// Called by the manager when the screen is (again) put on the stack: it starts fully off
		/// and transitions on.
		/// </summary>
		internal void Restart()
		{
			_isExiting = false;
			_transitionPosition = 1f;
			ScreenState = ScreenState.TransitionOn;
		}

		/// <summary>
		/// Runs for every screen on the stack each frame, covered or not.
		/// </summary>
		public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			if (_isExiting)
			{
				ScreenState = ScreenState.TransitionOff;
				if (!UpdateTransition(gameTime, TransitionOffTime, 1))
				{
					ScreenManager.RemoveScreen(this);
				}
			}
			else if (coveredByOtherScreen)
			{
				ScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
			}
			else
			{
				ScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
			}
		}

		/// <summary>
		/// Moves the transition one frame in the direction given (-1 on, +1 off); false once it
		/// has reached its end.
		/// </summary>
		private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
		{
			float delta = time == TimeSpan.Zero ? 1f : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
			_transitionPosition += delta * direction;
			if (_transitionPosition <= 0f || _transitionPosition >= 1f)
			{
				_transitionPosition = MathHelper.Clamp(_transitionPosition, 0f, 1f);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called only for the topmost screen that has the focus.
		/// </summary>
		public virtual void HandleInput(InputHelper input, GameTime gameTime)
		{
		}

		public virtual void Draw(GameTime gameTime)
		{
		}

		/// <summary>
		/// Transitions the screen off, after which it removes itself; without a transition off
		/// time it is removed at once.
		/// </summary>
		public void ExitScreen()
		{
			if (TransitionOffTime == TimeSpan.Zero)
			{
				ScreenManager.RemoveScreen(this);
			}
			else
			{
				_isExiting = true;
			}
		}
	}
}
