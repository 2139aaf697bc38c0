using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// A popup message in the middle of the window over the screens below; Enter, Escape (or
	/// Back) or a click closes it. The box is laid out around GetMessage() measured with
	/// GetFont(), every update, so a changing message keeps fitting.
	/// </summary>
	public class MessageBoxScreen : GameScreen
	{
		private const int HorizontalPadding = 32;
		private const int VerticalPadding = 16;

		protected Texture2D _gradientTexture;
		protected Rectangle _backgroundRectangle;
		protected Vector2 _textPosition;

		private readonly string _message;

		public MessageBoxScreen(string message)
		{
			_message = message;
			IsPopup = true;
			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.2);
		}

		public virtual string GetMessage()
		{
			return _message;
		}

		public virtual SpriteFont GetFont()
		{
			return ScreenManager.Fonts.MenuSpriteFont;
		}

		public override void LoadContent()
		{
			_gradientTexture = ScreenManager.Content.Load<Texture2D>("Common/popup");
			Layout();
		}

		/// <summary>
		/// Centres the text in the window and the background around it with some padding.
		/// </summary>
		private void Layout()
		{
			Viewport vp = ScreenManager.GraphicsDevice.Viewport;
			Vector2 textSize = GetFont().MeasureString(GetMessage());
			_textPosition = new Vector2((int)((vp.Width - textSize.X) / 2), (int)((vp.Height - textSize.Y) / 2));
			_backgroundRectangle = new Rectangle((int)_textPosition.X - HorizontalPadding, (int)_textPosition.Y - VerticalPadding,
				(int)textSize.X + HorizontalPadding * 2, (int)textSize.Y + VerticalPadding * 2);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			Layout();
		}

		public override void HandleInput(InputHelper input, GameTime gameTime)
		{
			if (input.IsNewKeyPress(Keys.Enter) || input.IsMenuCancel() || input.IsNewMouseButtonPress(MouseButtons.LeftButton))
			{
				ExitScreen();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			SpriteBatch sb = ScreenManager.SpriteBatch;
			sb.Begin();
			sb.Draw(_gradientTexture, _backgroundRectangle, Color.White * TransitionAlpha);
			sb.DrawString(GetFont(), GetMessage(), _textPosition, Color.White * TransitionAlpha);
			sb.End();
		}
	}
}
