// Stand-in for Xamarin.Android's manifest enums, Bundle, View and ResourceIdManager: the types the activities and resource classes name.
namespace Android.Content.PM
{
	public enum LaunchMode
	{
		SingleInstance = 3
	}

	public enum ScreenOrientation
	{
		Landscape = 0,
		SensorLandscape = 6
	}

	[System.Flags]
	public enum ConfigChanges
	{
		Keyboard = 16,
		KeyboardHidden = 32,
		Orientation = 128
	}
}

namespace Android.OS
{
	/// <summary>
	/// Saved instance state; the host launcher starts activities fresh and passes null.
	/// </summary>
	public class Bundle
	{
	}
}

namespace Android.Views
{
	/// <summary>
	/// A piece of the screen; the desktop game window is not one.
	/// </summary>
	public class View
	{
	}
}

namespace Android.Runtime
{
	/// <summary>
	/// Resource ids are fixed at build time here, so there is nothing to update.
	/// </summary>
	public static class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}
}
