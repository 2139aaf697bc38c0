// Stand-in for Xamarin.Android's Android.App.Activity: the lifecycle callbacks, shared preferences, assets, content view and StartActivity.
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

[assembly: InternalsVisibleTo("CarsApp")]
[assembly: InternalsVisibleTo("CarsTests")]

namespace Android.App
{
	/// <summary>
	/// A screen of the app. The host launcher drives the lifecycle through the Perform* methods,
	/// as Android's framework does; the callbacks themselves have nothing of their own to do here.
	/// </summary>
	public class Activity : Context
	{
		protected virtual void OnCreate(Bundle bundle)
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		internal void PerformCreate(Bundle bundle)
		{
			OnCreate(bundle);
		}

		internal void PerformResume()
		{
			OnResume();
		}

		internal void PerformPause()
		{
			OnPause();
		}

		/// <summary>
		/// Opens the files under the output's Assets folder.
		/// </summary>
		public AssetManager Assets
		{
			get { return new AssetManager(); }
		}

		/// <summary>
		/// The desktop window shows itself when the game runs, so there is no view to attach; a null
		/// view (no game service provides one here) is accepted.
		/// </summary>
		public void SetContentView(View view)
		{
		}

		/// <summary>
		/// No other app can be opened here, so the intent is printed.
		/// </summary>
		public void StartActivity(Intent intent)
		{
			Console.WriteLine("Intent: " + intent.Action + " " + intent.Data);
		}
	}
}
