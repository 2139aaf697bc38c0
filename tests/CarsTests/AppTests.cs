/*
 * Drives the Android activity and its game through scripted steps, then checks what reaches the
 * captured output and the shared preferences. It covers saved progress surviving a restart, ad
 * slots rotating under a two-minute gate, the sound samples played for game events, and pause and
 * resume tearing down and rebuilding the game and its sound. Each App takes a function that, for
 * each game it builds, returns a list of steps: actions, key presses and waits. Assertions then
 * pick the output lines they need by prefix.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using CarsApp;
using CarsLibrary;
using CarsLibrary.Cars;
using CarsLibrary.Controls;
using CarsLibrary.Levels;
using CarsLibrary.ScreenSystem;
using CarsLibrary.State;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CarsTests
{
	/// <summary>
	/// The app's saved progress, ads, sound, pause and resume, and the ad and sound rules.
	/// </summary>
	public class AppTests : Harness
	{
		/// <summary>
		/// Each output line is trimmed at its end so that a trailing carriage return cannot spoil
		/// exact comparisons. Only the lines with the given prefix are kept, in output order.
		/// </summary>
		private string[] Lines(string start)
		{
			return Out.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l.StartsWith(start)).ToArray();
		}

		private static void TwoMinutesPass(Activity1 app)
		{
			// Backdating adShown by 2.1 minutes lets the next menu-type screen pass the two-minute
			// gate without a real wait.
			Set(app, "adShown", DateTime.Now.AddMinutes(-2.1));
		}

		[Fact]
		public void ProgressIsSavedToThePreferencesAndRestoredAtTheNextStart()
		{
			App first = new App(g => new object[]
			{
				(Action)(() =>
				{
					PlayerState state = PlayerState.GetInstance();
					state.SetLevelMoney(1, 1500);
					state.SetLevelTime(1, 61000);
					state.UnlockLevel();
					state.Save();
				}),
				Keys.Tab, Keys.Enter, Active<CarsScreen>(), Keys.Tab, Keys.Enter
			});
			first.PerformCreate(null);
			first.PerformResume();
			first.PerformPause();

			// A new process: no PlayerState yet.
			Set(typeof(PlayerState), "_instance", null);
			PlayerState restored = null;
			App second = new App(g => new object[] { (Action)(() => restored = PlayerState.GetInstance()) });
			second.PerformCreate(null);
			// After Tab and Enter on the cars screen, the bus is bought for 1000 of the 1500
			// earned and is current. The level unlocked before saving reads back as 2.
			Assert.Equal((2, CarType.Bus, 500), (restored.LastUnlockedLevel, restored.CurrentCar, restored.TotalMoney));
			Assert.Equal(new[] { CarType.Truck, CarType.Bus }, restored.PurchasedCars);
			Assert.Equal((1500, 61000), (restored.GetLevelMoney(1), restored.GetLevelTime(1)));
		}

		[Fact]
		public void MenuScreensShowAnAdOnceTwoMinutesPassedAndTheSlotIsKeptAcrossStarts()
		{
			App first = null;
			first = new App(g => new object[]
			{
				Keys.Enter, Active<LevelsScreen>(), (Action)(() => TwoMinutesPass(first)), Keys.Escape, Active<MenuScreen>(),
				Keys.Enter, Active<LevelsScreen>()
			});
			first.PerformCreate(null);
			first.PerformPause();
			// The first run shows exactly one slot-one ad, so the stored slot points at slot two
			// and the second run continues with it. Last is needed because both runs write to the
			// same output.
			Assert.Equal(new[] { "Ads: InitAdBudiz YOUR_ADBUDDIZ_PUBLISHER_KEY", "Ads: InitAdd1 YOUR_AD_APP_ID_1" }, Lines("Ads:"));

			App second = null;
			second = new App(g => new object[] { (Action)(() => TwoMinutesPass(second)), Keys.Enter, Active<LevelsScreen>() });
			second.PerformCreate(null);
			Assert.Equal("Ads: InitAdd1 YOUR_AD_APP_ID_2", Lines("Ads:").Last());
		}

		[Fact]
		public void AdsOnlyOnMenuTypeScreensAtMostEveryTwoMinutesRotatingThreeSlots()
		{
			Activity1 app = new Activity1();
			// None of these screen names counts as a menu-type screen, so none of them shows an
			// ad.
			foreach (string screen in new[] { "BackgroundScreen", "PlayScreen", "ProgressScreen", "MessageBoxScreen" }) app.OnScreenChanged(screen);
			Assert.Empty(Lines("Ads:"));
			// A fresh Activity1 shows an ad on its first menu-type screen. CarsScreen right after
			// it falls inside the two minutes and shows nothing.
			app.OnScreenChanged("MenuScreen");
			app.OnScreenChanged("CarsScreen");
			foreach (string screen in new[] { "MoreScreen", "LevelsScreen", "CarsScreen" })
			{
				TwoMinutesPass(app);
				app.OnScreenChanged(screen);
			}
			// Each backdated screen moves the rotation on: slot one, slot two, the AdBudiz slot,
			// then slot one again.
			Assert.Equal(new[] { "Ads: InitAdd1 YOUR_AD_APP_ID_1", "Ads: InitAdd1 YOUR_AD_APP_ID_2", "Ads: ShowAdBudiz", "Ads: InitAdd1 YOUR_AD_APP_ID_1" }, Lines("Ads:"));
			// The stored value is the index of the next slot to show: after slots 0, 1, 2 and 0 it
			// is 1.
			Assert.Equal(1, new Activity().GetSharedPreferences("chaseAds", FileCreationMode.Private).GetInt("ad", -1));
		}

		[Fact]
		public void GameEventsPlayTheirSamplesThroughTheAppSound()
		{
			App app = new App(g => new object[]
			{
				Keys.Enter, Active<LevelsScreen>(), Keys.Enter, Wait(() => Top is PlayScreen && Level.GetCurrentLevel().IsLoaded),
				Wait(() => Get<StartTimer>(Top, "startTimer").IsOver)
			});
			app.PerformCreate(null);
			app.PerformPause();
			// The samples are the button sound for the menu press, three countdown beeps, the
			// start shot, and the release of the pool on pause.
			Assert.Equal(new[] { "gadget_interface_07", "beep_simple_10", "beep_simple_10", "beep_simple_10", "laser_gun_short_blast_05b", "release" },
				Lines("SoundPool:").Select(l => l.Split(' ').Last()));
		}

		[Fact]
		public void PauseTearsGameAndSoundDownResumeBuildsThemAgainLeavingTheWindowUnloadsTheLevel()
		{
			Level level = null;
			App app = null;
			// The game built at create sees a count of one and gets no steps. Only the game
			// rebuilt on resume plays the button sound, starts a race and then leaves the window
			// through OnDeactivated.
			app = new App(g => app.Games.Count == 1 ? new object[0] : new object[]
			{
				(Action)Sound.PlayButton,
				Keys.Enter, Active<LevelsScreen>(), Keys.Enter, Wait(() => Top is PlayScreen && Level.GetCurrentLevel().IsLoaded),
				(Action)(() =>
				{
					level = Level.GetCurrentLevel();
					g.GetType().GetMethod("OnDeactivated", Any).Invoke(g, new object[] { g, EventArgs.Empty });
				})
			});
			app.PerformCreate(null);
			app.PerformResume();
			Assert.Single(app.Games);
			Assert.Same(app, Microsoft.Xna.Framework.Game.Activity);
			app.PerformPause();
			Assert.Null(Microsoft.Xna.Framework.Game.Activity);
			// Pausing releases the pool. A later PlayButton writes nothing, because the sound is
			// gone until resume.
			Assert.Equal(new[] { "SoundPool: release" }, Lines("SoundPool:"));
			Sound.PlayButton();
			Assert.Single(Lines("SoundPool:"));

			app.PerformResume();
			Assert.Equal(2, app.Games.Count);
			Assert.Same(app, Microsoft.Xna.Framework.Game.Activity);
			Assert.Equal("SoundPool: play gadget_interface_07", Lines("SoundPool:")[1]);
			// Leaving the window sent the game back to the menu and cleared the level's content.
			Assert.Equal(new[] { "BackgroundScreen", "MenuScreen" }, Screens.Select(s => s.GetType().Name));
			Assert.Null(Get<object>(level, "_content"));
		}

		[Fact]
		public void HornsAndCrashesAreThrottled()
		{
			ISound sound = new AndroidSound(new Activity());
			// Clearing every throttle timestamp lets the first crash and the first horn play
			// whatever earlier tests did.
			foreach (string time in new[] { "crashSoundTime", "hornSoundTime", "hornSoundTime2", "impactSoundTime" }) Set(typeof(AndroidSound), time, DateTime.MinValue);
			string[] crashes = { "fdn_crash_vehicle_small_21", "small_crash_09", "bwv_impact_crash_04" };
			// A crash picks one of three samples, so crashes are counted by any of the three
			// names.
			Func<int> crashCount = () => Lines("SoundPool:").Count(l => crashes.Any(l.EndsWith));
			sound.PlayCrash();
			sound.PlayCrash();
			Assert.Equal(1, crashCount());
			// Backdating the crash time by 9 s lets a third crash play, so the crash gap is under
			// 9 s.
			Set(typeof(AndroidSound), "crashSoundTime", DateTime.Now.AddSeconds(-9));
			sound.PlayCrash();
			Assert.Equal(2, crashCount());

			sound.PlayHorn(15, HornType.Horn1);
			sound.PlayHorn(15, HornType.Horn2);
			sound.PlayHorn(15, HornType.Horn1);
			sound.PlayHorn(15, HornType.Horn2);
			// Horn1 and Horn2 each play once, and their repeats are held back. Backdating
			// hornSoundTime by 10 s lets Horn1 play again, and the horn at speed 9 right after it
			// plays nothing.
			Set(typeof(AndroidSound), "hornSoundTime", DateTime.Now.AddSeconds(-10));
			sound.PlayHorn(15, HornType.Horn1);
			sound.PlayHorn(9, HornType.Horn1);
			Assert.Equal(new[] { "car_horn02", "bwv_semi_truck_horn_01", "car_horn02" }, Lines("SoundPool:").Where(l => l.Contains("horn")).Select(l => l.Split(' ').Last()));
		}
	}
}
