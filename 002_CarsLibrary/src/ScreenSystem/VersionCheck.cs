using Microsoft.Xna.Framework.GamerServices;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// Licence check through the store's trial query: without the full version the game is the
	/// free trial. The trial dialog goes on the given screen's manager.
	/// </summary>
	class VersionCheck : IVersionCheck
	{
		private readonly GameScreen _screen;

		public VersionCheck(GameScreen screen)
		{
			_screen = screen;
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
			_screen.ScreenManager.AddScreen(new MessageBoxScreen("This level needs the full version of the game.\nThe trial plays level 1 only."));
		}
	}
}
