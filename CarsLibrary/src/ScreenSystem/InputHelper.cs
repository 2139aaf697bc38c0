using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// Keyboard, mouse, game pad and touch state of this frame and of the last one. The cursor is
	/// the first touch when there is one, else the mouse, in window pixels.
	/// </summary>
	public class InputHelper
	{
		private readonly ScreenManager _manager;
		private KeyboardState _lastKeyboardState;
		private MouseState _mouseState;
		private MouseState _lastMouseState;
		private GamePadState _gamePadState;
		private GamePadState _lastGamePadState;
		private TouchCollection _touchState;

		public InputHelper(ScreenManager manager)
		{
			_manager = manager;
		}

		public KeyboardState KeyboardState { get; private set; }

		public Vector2 Cursor { get; private set; }

		/// <summary>
		/// True while a finger touches the screen or the mouse is inside the window.
		/// </summary>
		public bool IsCursorValid { get; private set; }

		public void Update()
		{
			_lastKeyboardState = KeyboardState;
			_lastMouseState = _mouseState;
			_lastGamePadState = _gamePadState;

			KeyboardState = Keyboard.GetState();
			_mouseState = Mouse.GetState();
			_gamePadState = GamePad.GetState(PlayerIndex.One);
			_touchState = TouchPanel.GetState();

			if (_touchState.Count > 0)
			{
				Cursor = _touchState[0].Position;
				IsCursorValid = true;
			}
			else
			{
				Cursor = new Vector2(_mouseState.X, _mouseState.Y);
				IsCursorValid = _manager.GraphicsDevice.Viewport.Bounds.Contains(_mouseState.X, _mouseState.Y);
			}
		}

		public bool IsNewKeyPress(Keys key)
		{
			return KeyboardState.IsKeyDown(key) && _lastKeyboardState.IsKeyUp(key);
		}

		/// <summary>
		/// A button pressed this frame and not the last; a new touch counts as the left button.
		/// </summary>
		public bool IsNewMouseButtonPress(MouseButtons button)
		{
			switch (button)
			{
				case MouseButtons.LeftButton:
					return IsNewPress(_mouseState.LeftButton, _lastMouseState.LeftButton) || IsNewTouch();
				case MouseButtons.MiddleButton:
					return IsNewPress(_mouseState.MiddleButton, _lastMouseState.MiddleButton);
				case MouseButtons.RightButton:
					return IsNewPress(_mouseState.RightButton, _lastMouseState.RightButton);
				case MouseButtons.ExtraButton1:
					return IsNewPress(_mouseState.XButton1, _lastMouseState.XButton1);
				default:
					return IsNewPress(_mouseState.XButton2, _lastMouseState.XButton2);
			}
		}

		/// <summary>
		/// The left mouse button is held, or a finger touches the screen.
		/// </summary>
		public bool IsLeftMousePressed()
		{
			return _mouseState.LeftButton == ButtonState.Pressed || _touchState.Count > 0;
		}

		/// <summary>
		/// Escape, or the Back button (Android's back key), pressed this frame.
		/// </summary>
		public bool IsMenuCancel()
		{
			return IsNewKeyPress(Keys.Escape) ||
				(_gamePadState.Buttons.Back == ButtonState.Pressed && _lastGamePadState.Buttons.Back == ButtonState.Released);
		}

		private static bool IsNewPress(ButtonState state, ButtonState lastState)
		{
			return state == ButtonState.Pressed && lastState == ButtonState.Released;
		}

		private bool IsNewTouch()
		{
			foreach (TouchLocation touch in _touchState)
			{
				if (touch.State == TouchLocationState.Pressed)
				{
					return true;
				}
			}
			return false;
		}
	}
}
