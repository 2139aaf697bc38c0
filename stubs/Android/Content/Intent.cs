// Stand-in for Xamarin.Android's Android.Content.Intent and Android.Net.Uri: a request to open a URI.
namespace Android.Content
{
	/// <summary>
	/// An action on a URI, handed to Activity.StartActivity.
	/// </summary>
	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public string Action { get; }

		public Android.Net.Uri Data { get; }
	}
}

namespace Android.Net
{
	/// <summary>
	/// Keeps the string it was parsed from.
	/// </summary>
	public class Uri
	{
		private readonly string _uriString;

		private Uri(string uriString)
		{
			_uriString = uriString;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return _uriString;
		}
	}
}
