using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CarsLibrary.ScreenSystem {
	/// <summary>
	/// This is a concrete implementation of the basic button. 
	/// It can be used to load the next level, or 
	/// to signal the player exited the current level.
	/// In many cases, when the current screen is closed and
	/// a new one opens in its place. 
	/// For example when param1 here is 'true' the screen given 
	/// to this button is destroyed when the new screen is added.
	/// Used for MainMenuscreen. Not used in level game screens.
	/// </summary>
	/// 
	class LevelButton:MenuButton {
		/// <summary>
		/// Every level gets the same frame texture as its second sprite.
		/// </summary>
		public LevelButton(Texture2D sprite, Texture2D frameSprite, bool flip, Vector2 position, GameScreen screen):base(sprite,frameSprite, flip,position, screen) {}

		/// <summary>
		/// Locked levels skip the base update; LevelsScreen sets Enabled each frame from the last
		/// unlocked level.
		/// </summary>
		public override void Update(GameTime gameTime){
			if (Enabled) base.Update(gameTime);
		}
	}
}
