using Microsoft.Xna.Framework.GamerServices;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// Licence check through the store's trial query: without the full version the game is the
	/// free trial. The trial dialog goes on the running game's screen manager.
	/// </summary>
	class VersionCheck : IVersionCheck
	{
		/// <summary>
		/// The screen is not kept: PlayScreen keeps one check (a static) for all its instances, so
		/// after a pause and resume the screen that made it belongs to a game that has ended.
		/// </summary>
		public VersionCheck(GameScreen screen)
		{
		}

		public bool IsTrial()
		{
			return Guide.IsTrialMode;
		}

		public bool IsFree()
		{
			return Guide.IsTrialMode;
		}

		public void ShowTrialDialog()
		{
			FarseerPhysicsGame.GetInstance().ScreenManager.AddScreen(new MessageBoxScreen("This level needs the full version of the game.\nThe trial plays level 1 only."));
		}
	}
}
