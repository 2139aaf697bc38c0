/*
 * Hosts the game in an Android activity and shows ads between screens. StartGame wires the
 * library's platform hooks (market links, screen listener, preferences, level asset access, sound)
 * and runs the game. ExitGame unloads and exits the game and frees the sound pool. OnResume and
 * OnPause drive that pair, so the game is rebuilt after every pause. The library reports screen
 * changes to OnScreenChanged, which calls ShowAd on menu-like screens; ShowAd allows one ad per
 * two minutes and cycles through three ad calls with a counter saved in the "chaseAds"
 * preferences.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using CarsLibrary;
using Microsoft.Xna.Framework.Graphics;
using Com.Selterex;

namespace CarsApp
{
    [Android.App.Activity(Label = "Chase!",  
		MainLauncher = true,Icon="@drawable/icon",AlwaysRetainTaskState=true,LaunchMode=Android.Content.PM.LaunchMode.SingleInstance,ScreenOrientation=ScreenOrientation.Landscape,
	                      ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation
	                      |  Android.Content.PM.ConfigChanges.KeyboardHidden
	                      |  Android.Content.PM.ConfigChanges.Keyboard     )]
    public class Activity1 : AndroidGameActivity ,CarsLibrary.State.IStateListener
    {
		AndroidSound sound ;
		FarseerPhysicsGame g;
		DateTime adShown;
		/// <summary>
		/// Index, 0 to 2, of the ad call ShowAd makes next; it is loaded in RestoreAdCounter and
		/// saved after each attempt.
		/// </summary>
		int adCounter;
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
			// Starting the ad clock at creation means no ad appears during the first two minutes
			// after launch.
			adShown = DateTime.Now;
			RestoreAdCounter();
			StartGame();
        }

		void StartGame()
		{
			// OnCreate and OnResume both call this; the null check makes the second call do
			// nothing until ExitGame clears the game.
			if(g==null)
			{
				Wraper.InitAdBudiz(this,"YOUR_ADBUDDIZ_PUBLISHER_KEY");
				CarsLibrary.ScreenSystem.MarketRef.SetActivity(this);
				CarsLibrary.ScreenSystem.MarketRef.SetUrl1("market://details?id=com.example.promo1");
				CarsLibrary.ScreenSystem.MarketRef.SetUrl2("market://details?id=com.example.promo2");
				CarsLibrary.ScreenSystem.ScreenManager.SetListener(this);
				CarsLibrary.State.NativeStorage.SetSharedPreferences(GetSharedPreferences("chase", Android.Content.FileCreationMode.Private));
				CarsLibrary.Levels.FileLevel.SetAssetManager(Assets);
				sound = new AndroidSound(this);
				Game.Activity = this;
				g = new FarseerPhysicsGame();
				SetContentView(g.Window);
				g.Run();
			}
		}

		void ExitGame()
		{
			if(g!=null)
			{
				Game.Activity = null;
				g.Content.Unload();
				g.Exit();
				// Clearing the reference lets the next StartGame build a fresh game and a new
				// AndroidSound.
				g = null;
			}
			if(sound!=null)
			{
				sound.Release();
			}
		}

        protected override void OnResume()
        {
			StartGame();
            base.OnResume();
        }

		

        protected override void OnPause()
        {
            base.OnPause();
			ExitGame();
        }

		void RestoreAdCounter()
		{
			
			Android.Content.ISharedPreferences sharedPreferences = GetSharedPreferences("chaseAds", Android.Content.FileCreationMode.Private);
			if(sharedPreferences!=null)
			{
				// Defaults to 0 when nothing is stored. A stored value above 2 matches no case, so
				// no ad shows, but the finally block then resets it to 0.
				adCounter = sharedPreferences.GetInt("ad",0);
			}
		}

		void ShowAd()
		{
			// The early return sits outside the try, so a call inside the two-minute window
			// neither shows an ad nor advances the rotation.
			if (DateTime.Now.Subtract(adShown).TotalMinutes <= 2) return;
			try
			{
				switch (adCounter)
				{
				case 0:
					Wraper.InitAdd1(this, "YOUR_AD_APP_ID_1");
					break;
				case 1:
					Wraper.InitAdd1(this, "YOUR_AD_APP_ID_2");
					break;
				case 2:
					Wraper.ShowAdBudiz(this);
					break;
				}
			
				adShown = DateTime.Now;
			}
			finally
			{
				// Runs even if the ad call throws, so the rotation still advances and the next
				// attempt uses the next slot. The counter wraps to 0 past the last slot, 2, and
				// is persisted so the rotation survives restarts.
				adCounter++;
				if(adCounter>2)adCounter = 0;
				Android.Content.ISharedPreferences sharedPreferences = GetSharedPreferences("chaseAds", Android.Content.FileCreationMode.Private);
				if(sharedPreferences!=null)
				{
					Android.Content.ISharedPreferencesEditor e = sharedPreferences.Edit();
					e.PutInt("ad",adCounter);
					e.Commit();
				}

			}
		}
		#region IStateListener implementation
		public void OnScreenChanged(string name)
		{
			// Matching is by lower-cased substring, so any screen name containing one of these
			// words, such as "MenuScreen", triggers ShowAd.
			if((name.ToLower().Contains("more") || name.ToLower().Contains("carsscreen") 
				|| name.ToLower().Contains("menuscreen") ||  name.ToLower().Contains("levelsscreen") ))
			ShowAd();
		}
		#endregion
    }
}
