/*
 * Opens one of two configurable URIs with an Android view intent. The activity and both URLs are
 * static, so they are shared by every instance and must be set before OpenApp1 or OpenApp2 can do
 * anything.
 */
using System;

using Android.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

using Android.App;
using Android.Net;
using Android.Views;

namespace CarsLibrary.ScreenSystem
{
	public sealed class MarketRef : IMarketReference
	{
		private static string url1 = null;
		private static string url2 = null;
		private static Activity act = null;

		public MarketRef ()
		{
		}

		public static void SetActivity (Activity a)
		{
			act = a;
		}

		public static void SetUrl1 (string v)
		{
			url1 = v;
		}

		public static void SetUrl2 (string v)
		{
			url2 = v;
		}

		public void OpenApp1 ()
		{
			try {
				// Nothing happens while no activity is set, and errors from parsing or starting
				// the intent are swallowed.
				if (act != null) {
					Intent intent = new Intent (Intent.ActionView, Android.Net.Uri.Parse (url1));
					act.StartActivity (intent);
				}
			} catch (Exception ) {
			}
		}

		public void OpenApp2 ()
		{
			try {
				// The outer catch wraps an inner catch that already handles every exception.
				try {
					if (act != null) {
						Intent intent = new Intent (Intent.ActionView, Android.Net.Uri.Parse (url2));
						act.StartActivity (intent);
					}
				} catch (Exception ) {
				}
			} catch (Exception ) {
			}
		}

	}
}
