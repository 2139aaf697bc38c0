using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CarsLibrary;
using CarsLibrary.Cars;
using CarsLibrary.Levels;
using CarsLibrary.ScreenSystem;
using CarsLibrary.State;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CarsTests
{
	/// <summary>
	/// Start, the levels screen, loading, the cars and more screens, exit.
	/// </summary>
	public class MenuTests : Harness
	{
		[Fact]
		public void BothLaunchersStartTheGameAtTheMainMenu()
		{
			foreach (string[] args in new[] { new string[0], new[] { "CarsLib.Activity1" } })
			{
				FarseerPhysicsGame before = FarseerPhysicsGame.GetInstance();
				// Run blocks, so a watcher ends the game once the launcher has made it.
				Task watcher = Task.Run(() =>
				{
					SpinWait.SpinUntil(() => FarseerPhysicsGame.GetInstance() != before, 20000);
					Thread.Sleep(500);
					FarseerPhysicsGame.GetInstance().Exit();
				});
				AndroidHost.Launcher.Main(args);
				watcher.Wait();
				Started.Add(FarseerPhysicsGame.GetInstance());
				Assert.Equal(new[] { "BackgroundScreen", "MenuScreen" }, Screens.Select(s => s.GetType().Name));
				Assert.Equal(new[] { "play_btn", "cars_btn", "btnMore", "exit_btn" }, Get<List<string>>(Top, "_names"));
			}
		}

		[Fact]
		public void LevelsScreenFocusesUnlockedLevelsOnlyAndExitGoesBack()
		{
			StartGame();
			PlayerState.GetInstance().UnlockLevel();
			Do(Keys.Enter, Active<LevelsScreen>());
			List<MenuButton> buttons = Get<List<MenuButton>>(Top, "buttons");
			Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, true }, buttons.Select(b => b.Enabled));
			// A touch on empty space opens nothing, not even the focused level 1.
			Do(new Point(20, 200));
			Assert.IsType<LevelsScreen>(Top);
			List<int> focus = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				focus.Add(buttons.FindIndex(b => b.Hover));
				Do(Keys.Tab);
			}
			// Level 1, level 2, then the locked levels are skipped to the exit button, then level 1.
			Assert.Equal(new[] { 0, 1, 9, 0 }, focus.Append(buttons.FindIndex(b => b.Hover)));
			Do(Keys.Tab, Keys.Tab, Keys.Enter);
			Assert.IsType<MenuScreen>(Top);
			Do(Keys.Enter, Active<LevelsScreen>(), Keys.Escape, Active<MenuScreen>());
		}

		[Fact]
		public void LoadingShowsItsProgressAndEscapeCancelsBackToTheLevels()
		{
			StartGame();
			List<int> percent = new List<int>();
			string message = null;
			Do(Keys.Enter, Active<LevelsScreen>(), Keys.Enter, Wait(() =>
			{
				if (Top is ProgressScreen p)
				{
					message = p.GetMessage();
					percent.Add(int.Parse(Regex.Match(message, "^Loading: (\\d+)%").Groups[1].Value));
				}
				return Top is PlayScreen;
			}));
			Assert.True(Level.GetCurrentLevel().IsLoaded);
			Assert.Contains("Accelerate: Right", message);
			Assert.Equal(percent.OrderBy(p => p), percent);
			Assert.Contains(percent, p => p > 0 && p < 100);
			Assert.Equal(100, percent.Last());

			Do(Keys.Escape, Active<LevelsScreen>(), Down(Keys.Enter), Down());
			Assert.IsType<ProgressScreen>(Top);
			Do(Down(Keys.Escape), Down(), Active<LevelsScreen>());
			Assert.DoesNotContain(Screens, s => s is PlayScreen || s is ProgressScreen);
			Assert.False(Level.GetCurrentLevel().IsLoaded);
		}

		[Fact]
		public void CarsScreenBuysAffordableCarsAndSelectsOwnedOnes()
		{
			StartGame();
			PlayerState state = PlayerState.GetInstance();
			state.SetLevelMoney(1, 3000);
			Do(Keys.Tab, Keys.Enter, Active<CarsScreen>());
			List<MenuButton> buttons = Get<List<MenuButton>>(Top, "buttons");
			// Truck, bus, jeep, beetle, coupe, sport, exit: 3000 $ buys up to 2500 $.
			Assert.Equal(new[] { true, true, true, true, false, false, true }, buttons.Select(b => b.Enabled));

			// A touch on empty space neither buys nor selects the focused bus; Enter does.
			Do(Keys.Tab, new Point(20, 200));
			Assert.Equal((CarType.Truck, 3000), (state.CurrentCar, state.TotalMoney));
			Do(Keys.Enter);
			Assert.Equal((CarType.Bus, 2000), (state.CurrentCar, state.TotalMoney));
			// The jeep (2500 $) can no longer be had, so Tab passes it to the beetle (2000 $).
			Do(Keys.Tab, Keys.Enter);
			Assert.Equal((CarType.Beetle, 0), (state.CurrentCar, state.TotalMoney));
			// Past the coupe, the sport and exit to the owned truck, then the owned bus: no charge.
			Do(Keys.Tab, Keys.Tab, Keys.Enter);
			Assert.Equal((CarType.Truck, 0), (state.CurrentCar, state.TotalMoney));
			Do(Keys.Tab, Keys.Enter);
			Assert.Equal((CarType.Bus, 0), (state.CurrentCar, state.TotalMoney));
			Assert.Equal(new[] { CarType.Truck, CarType.Bus, CarType.Beetle }, state.PurchasedCars);
			Do(Keys.Escape, Active<MenuScreen>());
		}

		[Fact]
		public void MoreScreenOpensBothStoreLinksAndExitGoesBack()
		{
			StartGame();
			// A touch on empty space opens no link.
			Do(Keys.Tab, Keys.Tab, Keys.Enter, Active<MoreScreen>(), new Point(20, 200), Keys.Enter, Keys.Tab, Keys.Enter, Keys.Tab, Keys.Enter);
			Assert.Equal(new[] { "Intent: android.intent.action.VIEW market://one", "Intent: android.intent.action.VIEW market://two" },
				Out.ToString().Split('\n').Where(l => l.StartsWith("Intent")));
			Assert.IsType<MenuScreen>(Top);
		}

		[Fact]
		public void ExitItemEndsTheGame()
		{
			App app = new App(g => new object[] { Keys.Tab, Keys.Tab, Keys.Tab, Keys.Enter, Seconds(5) });
			app.PerformCreate(null);
			Assert.False(app.Ended);
		}
	}
}
