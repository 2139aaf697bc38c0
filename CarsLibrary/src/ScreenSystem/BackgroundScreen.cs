using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// The background texture stretched over the whole window, behind every other screen. It is
	/// never covered, so it stays drawn under the menu-type screens.
	/// </summary>
	public class BackgroundScreen : GameScreen
	{
		private Texture2D _backgroundTexture;

		public BackgroundScreen()
		{
			TransitionOnTime = TimeSpan.FromSeconds(0.5);
		}

		public override void LoadContent()
		{
			_backgroundTexture = ScreenManager.Content.Load<Texture2D>("Common/background");
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, false);
		}

		public override void Draw(GameTime gameTime)
		{
			ScreenManager.SpriteBatch.Begin();
			ScreenManager.SpriteBatch.Draw(_backgroundTexture, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
			ScreenManager.SpriteBatch.End();
		}
	}
}
