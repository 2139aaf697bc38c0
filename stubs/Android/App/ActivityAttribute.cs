// Stand-in for Xamarin.Android's Android.App.ActivityAttribute: the manifest settings of an activity.
using System;
using Android.Content.PM;

namespace Android.App
{
	/// <summary>
	/// The host launcher starts the activity whose MainLauncher is true; Label titles the game window it shows.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}
}
