// Stand-in for Android's part in starting an app: the host launcher creates the MainLauncher activity and drives its lifecycle.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

namespace AndroidHost
{
	/// <summary>
	/// The app's entry point. On the desktop Game.Run blocks until the window closes, so the game
	/// runs inside OnCreate; OnResume follows, and OnPause tears the game down once the window has closed.
	/// </summary>
	public static class Launcher
	{
		/// <summary>
		/// Starts the activity named by args[0] (e.g. CarsLib.Activity1), or else this app's activity
		/// marked [Activity(MainLauncher = true)].
		/// </summary>
		public static void Main(string[] args)
		{
			Assembly app = typeof(Launcher).Assembly;
			Type type = args.Length > 0
				? new[] { app }.Concat(app.GetReferencedAssemblies().Select(Assembly.Load))
					.Select(a => a.GetType(args[0])).FirstOrDefault(t => t != null)
				: app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			if (type == null) throw new ArgumentException("No activity " + (args.Length > 0 ? args[0] : "marked MainLauncher"));
			Activity activity = (Activity)Activator.CreateInstance(type);
			activity.PerformCreate(null);
			activity.PerformResume();
			activity.PerformPause();
		}
	}
}
