using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using CarsLibrary.Levels;

namespace CarsLibrary.ScreenSystem {
   /// <summary>
    /// The second in the sequence of 3.
    /// What this one does it listen for loading status  updates 
    /// from level. It implements the ILevelLoadMonitor interface
    /// so that it beyong to the observer pattern between 
    /// this screen and the lvl being loaded. When the current
    /// number of bodies loaded >= total number of bodies to load
    /// for that level, this screen disapears to show the level
    /// in its place
    /// </summary>
	public class ProgressScreen : MessageBoxScreen, ILevelLoadMonitor {
		#region fields

		private PlayScreen game;
		private int number;
		/// <summary>
		/// Kept as float so the percentage uses float division. It stays 0 until SetTotalNumber is
		/// called.
		/// </summary>
		private float total;
		#endregion

		#region constructor
		//Construct a new screen that is actually kind of a message box wit the progress displayed
		internal ProgressScreen()
			: base(string.Empty) {
		}
		#endregion

		#region overriden methods

		public override string GetMessage() {
			// 30 of 120 bodies loaded shows "Loading: 25%". A total of 0 always shows 0%.
			if (total > 0)return "Loading: " + (int)((float)number / total * 100) + "%"+GetInstructions();
			return "Loading: " + 0 + "%" + GetInstructions();
		}

		/// <summary>
        /// Display the keyboard  shortcuts. Only the most important ones not all of the keybd shortcuts
        /// </summary>
        private string GetInstructions(){
			// Starts with a newline so the key list begins below the percentage.
			StringBuilder b = new StringBuilder(Environment.NewLine);
			b.Append("Keyboard");
			b.Append(Environment.NewLine);
			b.Append("Accelerate: Right");
			b.Append(Environment.NewLine);
			b.Append("Stop/Back: Left");
			b.Append(Environment.NewLine);
			b.Append("Powerup: Control");
			b.Append(Environment.NewLine);
			b.Append("Recover: Enter");

			return b.ToString();
		}
		internal void SetGameScreen(PlayScreen g) {
			game = g;
		}

		/// <summary>
		/// Resets the count, since the same screen is reused for every level.
		/// </summary>
		public void SetTotalNumber(int n) {
			number = 0;
			total = n;
		}

		public override SpriteFont GetFont() {
			return ScreenManager.Fonts.MenuSpriteFont;
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			// when all bodies are loaded, close the screen
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			// Stays open until a positive total is set and reached.
			if (number >= total && total>0) {
				ExitScreen();
			}
		}

		public override void HandleInput(InputHelper input, GameTime gameTime) {
			// Cancelling drops the play screen too, returning to the level list. game is null
			// until SetGameScreen is called.
			if (input.IsMenuCancel()) {
				ExitScreen();
				if (game != null) ScreenManager.RemoveScreen(game);
			}
		}

		/// <summary>
		/// Called by the level once per loaded body.
		/// </summary>
		public void IncreaseProgress() {
             number++;
		}

		public override void Draw(GameTime gameTime) {
			SpriteBatch sb = ScreenManager.SpriteBatch;
			SpriteFont font = GetFont();
			// Darken down any other screens that were drawn beneath the popup.
			Color bgAlpha = Color.White * (TransitionAlpha * 2f / 3);
			sb.Begin();
			sb.Draw(_gradientTexture, _backgroundRectangle, bgAlpha);
		   sb.DrawString(font, GetMessage(), _textPosition + Vector2.One, Color.LightGreen);
			sb.End();
		}
		#endregion
	}
}
