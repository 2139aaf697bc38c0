// Stand-in for Xamarin.Android's Android.Content.Context: shared preferences kept in a file per name.
using System;
using System.IO;

namespace Android.Content
{
	/// <summary>
	/// Access to the app's environment.
	/// </summary>
	public class Context
	{
		/// <summary>
		/// The preferences of that name as last committed, from
		/// LocalApplicationData/CarsApp/shared_prefs/name.xml (XDG_DATA_HOME moves it).
		/// </summary>
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "CarsApp", "shared_prefs");
			return new SharedPreferences(Path.Combine(folder, name + ".xml"));
		}
	}

	/// <summary>
	/// Only Private is used: the file belongs to the app.
	/// </summary>
	public enum FileCreationMode
	{
		Private = 0
	}
}
