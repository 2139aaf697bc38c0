/*
 * Checks PlayerState's rules for best money and times, level unlocking and buying cars. It also
 * checks how PersistStorage turns lists into comma-separated strings and back in the "chase"
 * preferences. Storage writes only once NativeStorage has been given preferences, and PlayerState
 * reloads from them when its singleton is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using CarsLibrary.Cars;
using CarsLibrary.Levels;
using CarsLibrary.State;
using Xunit;

namespace CarsTests
{
	/// <summary>
	/// The player's progress, its storage and the level numbers.
	/// </summary>
	public class StateTests : Harness
	{
		[Fact]
		public void ProgressKeepsTheBestMoneyAndTimeAndUnlocksUpToLevelNine()
		{
			PlayerState state = PlayerState.GetInstance();
			state.SetLevelMoney(2, 500);
			state.SetLevelMoney(2, 300);
			state.SetLevelMoney(10, 700);
			// Money keeps the higher amount per level, so 300 after 500 leaves 500. Level 10 keeps
			// 700, while level 11 reads 0.
			Assert.Equal(new[] { 0, 500, 0, 700, 0 }, new[] { 1, 2, 3, 10, 11 }.Select(state.GetLevelMoney));

			// No time yet (0) takes any time; then only a lower one is a new record.
			Assert.Equal(new[] { true, false, true, true }, new[] { 5000, 6000, 4000 }.Select(t => state.SetLevelTime(1, t)).Append(state.SetLevelTime(10, 9000)));
			// Level one keeps 4000, the lowest of 5000, 6000 and 4000.
			Assert.Equal(new[] { 4000, 9000, 0 }, new[] { 1, 10, 11 }.Select(state.GetLevelTime));

			for (int i = 0; i < 10; i++) state.UnlockLevel();
			// Ten unlocks starting from level one stop at nine.
			Assert.Equal(9, state.LastUnlockedLevel);
		}

		[Fact]
		public void PurchaseNeedsTheMoneyOnceAndOnlyOwnedCarsCanBeCurrent()
		{
			NativeStorage.SetSharedPreferences(new Activity().GetSharedPreferences("chase", FileCreationMode.Private));
			PlayerState state = PlayerState.GetInstance();
			// A fresh state owns only the truck, has no money and cannot afford the bus.
			Assert.Equal((CarType.Truck, 0, false), (state.CurrentCar, state.TotalMoney, state.CanBuyCar(CarType.Bus)));
			state.SetLevelMoney(1, 2500);
			state.CurrentCar = CarType.Bus;
			// Selecting a car that is not owned is ignored.
			Assert.Equal(CarType.Truck, state.CurrentCar);

			state.BuyCar(CarType.Bus);
			state.BuyCar(CarType.Bus);
			state.BuyCar(CarType.Jeep);
			Assert.Equal(new[] { CarType.Truck, CarType.Bus }, state.PurchasedCars);
			// TotalMoney is what the levels earned less what was spent: 2500 minus the bus's 1000.
			// The second bus and the jeep change nothing.
			Assert.Equal(1500, state.TotalMoney);
			// Owned cars are stored by their enum numbers.
			Assert.Equal("0,1", new Activity().GetSharedPreferences("chase", FileCreationMode.Private).GetString("cars", null));
			state.CurrentCar = CarType.Bus;
			Assert.Equal(CarType.Bus, state.CurrentCar);
		}

		[Fact]
		public void ListsRoundTripThroughTheirStoredStrings()
		{
			List<CarType> cars = new List<CarType> { CarType.Truck, CarType.Sport, CarType.Vintage };
			// Enum values are written as their numbers: Truck 0, Sport 5, Vintage 11.
			Assert.Equal("0,5,11", PersistStorage.ListToString(cars));
			Assert.Equal(cars, PersistStorage.StringToCarList(PersistStorage.ListToString(cars)));
			Assert.Equal(new[] { 30, 0, 7 }, PersistStorage.StringToList(PersistStorage.ListToString(new List<int> { 30, 0, 7 })));
			Assert.Equal(string.Empty, PersistStorage.ListToString(new List<int>()));
			Assert.Empty(PersistStorage.StringToList(string.Empty));
			// Empty entries are skipped, while an entry that is not a number throws.
			Assert.Equal(new[] { 4, 7 }, PersistStorage.StringToList("4,,7,"));
			Assert.Throws<FormatException>(() => PersistStorage.StringToList("4,x"));
		}

		[Fact]
		public void StorageDoesNothingUnwiredAndWithoutSavedCarsKeepsTheStartingCars()
		{
			PlayerState.GetInstance().UnlockLevel();
			PlayerState.GetInstance().Save();
			// Without preferences wired to NativeStorage, Save writes nothing.
			Assert.Null(new Activity().GetSharedPreferences("chase", FileCreationMode.Private).GetString("cars", null));

			ISharedPreferences prefs = new Activity().GetSharedPreferences("chase", FileCreationMode.Private);
			prefs.Edit().PutInt("level", 3).Commit();
			NativeStorage.SetSharedPreferences(prefs);
			Set(typeof(PlayerState), "_instance", null);
			PlayerState state = PlayerState.GetInstance();
			// Only the level is stored, so the reload keeps 3. Everything else falls back: the
			// truck is current and the only car owned, and all nine money entries are zero.
			Assert.Equal((3, CarType.Truck), (state.LastUnlockedLevel, state.CurrentCar));
			Assert.Equal(new[] { CarType.Truck }, state.PurchasedCars);
			Assert.Equal(Enumerable.Repeat(0, 9), state.Money);
		}

		[Fact]
		public void LevelNumbersOutsideOneToNineFallBackToLevelOne()
		{
			int[] numbers = new[] { -1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
			List<string> names = new List<string>();
			foreach (int n in numbers)
			{
				Level.SetCurrentLevel(n);
				names.Add(Level.GetCurrentLevel().GetNumber() + Level.GetCurrentLevel().GetName());
			}
			// Any number below 1 or above 9 loads level one. The rest keep their own number and
			// name.
			Assert.Equal(numbers.Select(n => n < 1 || n > 9 ? "1level1" : n + "level" + n), names);
		}
	}
}
