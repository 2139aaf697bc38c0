// Stand-in for the Com.Selterex ad SDK wrapper: no ad network is reached, so each request is printed.
using System;
using Android.App;

namespace Com.Selterex
{
	/// <summary>
	/// Ad requests of the app.
	/// </summary>
	public static class Wraper
	{
		public static void InitAdBudiz(Activity activity, string publisherKey)
		{
			Console.WriteLine("Ads: InitAdBudiz " + publisherKey);
		}

		public static void InitAdd1(Activity activity, string appId)
		{
			Console.WriteLine("Ads: InitAdd1 " + appId);
		}

		public static void ShowAdBudiz(Activity activity)
		{
			Console.WriteLine("Ads: ShowAdBudiz");
		}
	}
}
