// Stand-in for MonoGame-for-Android's AndroidGameActivity and its static Game.Activity: the activity that hosts a game.
using System.Reflection;
using Android.App;

namespace Microsoft.Xna.Framework
{
	/// <summary>
	/// The activity a game runs in.
	/// </summary>
	public class AndroidGameActivity : Activity
	{
		/// <summary>
		/// The desktop window is the game's content already; it takes the activity's label as its title.
		/// </summary>
		public void SetContentView(GameWindow window)
		{
			string label = GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
			if (label != null) window.Title = label;
		}
	}

	/// <summary>
	/// Adds MonoGame-for-Android's static Game.Activity to the desktop Game.
	/// </summary>
	public static class GameExtensions
	{
		private static AndroidGameActivity _activity;

		extension(Game)
		{
			/// <summary>
			/// The activity the game runs in; the app sets it before making the game and clears it on teardown.
			/// </summary>
			public static AndroidGameActivity Activity
			{
				get { return _activity; }
				set { _activity = value; }
			}
		}
	}
}
