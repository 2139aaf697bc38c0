/*
 * Plays races through the harness: it starts a game, opens a race, holds keys, waits frames or
 * seconds, and moves cars. It checks the countdown, driving and the camera, pick-ups, recovery
 * from falls and from standing still, and the finish with its save and next-level flow. It also
 * covers finish order and the trial limit on level two. Private fields are read and backdated
 * through the harness to reach timed states without waiting for them in real time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CarsLibrary.Cars;
using CarsLibrary.Controls;
using CarsLibrary.Levels;
using CarsLibrary.Levels.Objects;
using CarsLibrary.Messages;
using CarsLibrary.ScreenSystem;
using CarsLibrary.State;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CarsTests
{
	/// <summary>
	/// The race, pick-ups, falling out, the finish and the trial, and the rules they rest on.
	/// </summary>
	public class RaceTests : Harness
	{
		/// <summary>
		/// Counts every output line that contains the text, so a sample played twice counts twice.
		/// </summary>
		private int Count(string text)
		{
			return Out.ToString().Split('\n').Count(l => l.Contains(text));
		}

		[Fact]
		public void RaceCountsDownThenTheShopCarDrivesBrakesAndReversesWithTheCameraOnIt()
		{
			StartGame();
			PlayerState state = PlayerState.GetInstance();
			state.SetLevelMoney(1, 1000);
			state.BuyCar(CarType.Bus);
			state.CurrentCar = CarType.Bus;
			PlayScreen play = Race(countdown: false);
			BaseCar car = Level.GetPlayerCar();
			Assert.IsType<Bus>(car);
			float start = X(car);
			DateTime loaded = DateTime.Now;
			// 3, 2, 1, two seconds each; the car waits for it even with Right held.
			Do(Down(Keys.Right), Wait(() => Get<StartTimer>(play, "startTimer").IsOver));
			// Three two-second steps take at least six seconds, less a little slack.
			Assert.True((DateTime.Now - loaded).TotalSeconds > 5.9);
			Assert.InRange(X(car), start - 0.5f, start + 0.5f);

			float[] rivals = Level.GetCurrentLevel().Cars.Select(X).ToArray();
			Do(Seconds(2));
			float driven = X(car);
			Assert.True(driven > start + 5, "drove to " + driven);
			// Level time starts at the end of the countdown, so two seconds of driving lands near
			// 2000.
			Assert.InRange(car.GetLevelTime(), 1500, 2100);
			// Every rival also moved more than 2 units during those two seconds.
			Assert.All(Level.GetCurrentLevel().Cars.Select(X).Zip(rivals), x => Assert.True(x.First > x.Second + 2));
			// The camera keeps the tracked body near screen x 400.
			Assert.InRange(play.Camera.ConvertWorldToScreen(car.GetTrackingBody().Position).X, 398, 402);

			// Holding Left first brakes the car, then drives it backwards once its speed drops
			// below zero.
			Do(Down(Keys.Left), Wait(() => car.Speed < 0));
			float back = X(car);
			Do(Seconds(1), Down());
			Assert.True(X(car) < back - 1);
		}

		[Fact]
		public void PickupsPayMoneyAndGiveTurboThatControlUses()
		{
			StartGame();
			PlayScreen play = Race();
			BaseCar car = Level.GetPlayerCar();
			// Passing the first coin by 4 units is enough to collect it: 500 money and one bubble
			// sample.
			Do(Down(Keys.Right), Wait(() => X(car) > Xs<Money>()[0] + 4));
			Assert.Equal(500, car.GetLevelMoney());
			Assert.Equal(1, Count("play powerup_bubble_05"));

			// From 6 units before the first turbo the car reaches it. Control then spends the
			// turbo and plays the rev sample once.
			Move(car, Xs<Turbo>()[0] - 6, car.GetTrackingBody().Position.Y);
			Do(Wait(() => car.HasTurbo));
			Do(Keys.LeftControl);
			Assert.False(car.HasTurbo);
			Assert.Equal(1, Count("play dragster_rev_05"));

			// The bridge is drawn while its middle is on screen and both end planks are off it.
			Bridge bridge = Get<List<LevelObject>>(Level.GetCurrentLevel(), "levelObjects").OfType<Bridge>().Single();
			// Zoom 4 on the sixth segment narrows the view enough that the end planks fall outside
			// it.
			play.Camera.Zoom = 4;
			play.Camera.Position = Get<List<Body>>(bridge, "_bridgeSegments")[5].Position;
			Assert.True(bridge.IsVisible(Game.ScreenManager.SpriteBatch, play.Camera));
		}

		[Fact]
		public void FallenCarIsMovedToTheNearestCheckpointAndRecovers()
		{
			StartGame();
			Race();
			BaseCar car = Level.GetPlayerCar();
			Body body = Get<Body>(car, "_car");
			float[] checkpoints = Xs<Checkpoint>();
			// The body 70% of the way from the second checkpoint to the third.
			Move(car, checkpoints[1] + (checkpoints[2] - checkpoints[1]) * 0.7f + X(car) - body.Position.X, 600);
			Do(Frame, Frame);
			Assert.True(car.IsRecovering);
			// At 70% of the way the third checkpoint is the nearer one, so the body jumps there
			// and stays static while it recovers.
			Assert.Equal(checkpoints[2], body.Position.X);
			Assert.Equal(BodyType.Static, body.BodyType);
			Do(Seconds(3.2));
			Assert.False(car.IsRecovering);
			Assert.Equal(BodyType.Dynamic, body.BodyType);
			// After 3.2 s the recovery is over: the body is dynamic again and back near y 0.
			Assert.InRange(body.Position.Y, -5, 5);
		}

		[Fact]
		public void StuckCarRecoversByEnterOnlyTenSecondsIntoTheRaceAndNotAgainWithinFive()
		{
			StartGame();
			PlayScreen play = Race();
			BaseCar car = Level.GetPlayerCar();
			RecoverControl button = Get<RecoverControl>(play, "recoverBtn");
			// Drive a little and stop, then close two 3 s windows of standing still.
			Do(Down(Keys.Right), Seconds(0.5), Down(Keys.Left), Wait(() => car.Speed < 0.3), Down(), Seconds(0.5));
			// Backdating distanceTime makes the next frame close a window in which no distance was
			// covered.
			Action slow = () => Set(car, "distanceTime", DateTime.MinValue);
			Do(slow, Frame, slow, Frame);
			// Nine seconds into the race the car is not stuck yet; eleven seconds is past the
			// ten-second rule.
			Set(car, "levelStartTime", DateTime.Now.AddSeconds(-9));
			Do(Frame);
			Assert.False(car.IsStuck);
			Assert.False(button.Visible);

			Set(car, "levelStartTime", DateTime.Now.AddSeconds(-11));
			Do(Frame);
			Assert.True(car.IsStuck);
			Assert.True(button.Visible);
			Do(Keys.Enter);
			Assert.True(car.IsRecovering);
			Assert.False(car.IsStuck);
			// Recovery by button goes to the nearest checkpoint, here the first one.
			Assert.Equal(Xs<Checkpoint>()[0], Get<Body>(car, "_car").Position.X);

			Do(Seconds(3.2), slow, Frame, slow, Frame);
			Assert.False(car.IsRecovering);
			Assert.False(car.IsStuck);
			// IsStuck turns true without another frame once recoverEnd is six seconds back, past
			// the five-second block.
			Set(car, "recoverEnd", DateTime.Now.AddSeconds(-6));
			Assert.True(car.IsStuck);
		}

		[Fact]
		public void NearestCheckpointIsChosenByXAlone()
		{
			StartGame();
			Race(countdown: false);
			Level level = Level.GetCurrentLevel();
			float[] at = Xs<Checkpoint>();
			Func<float, float> nearest = x => level.GetClosestCheckpoint(x).GetTrackingBody().Position.X;
			// Just before and past the middle between each two, and far out on both sides.
			for (int i = 1; i < at.Length; i++)
			{
				float middle = (at[i - 1] + at[i]) / 2;
				// Half a unit either side of each midpoint picks the nearer checkpoint, so x alone
				// decides.
				Assert.Equal((at[i - 1], at[i]), (nearest(middle - 0.5f), nearest(middle + 0.5f)));
			}
			// Beyond either end, the first or the last checkpoint is chosen. A level with no
			// checkpoints gives null.
			Assert.Equal((at[0], at.Last()), (nearest(-1000), nearest(1000)));
			Assert.Null(new Level().GetClosestCheckpoint(0));
		}

		[Fact]
		public void WinShowsTheResultSavesAndUnlocksAndContinueOpensTheNextLevel()
		{
			StartGame();
			PlayScreen play = Race();
			BaseCar car = Level.GetPlayerCar();
			Do(Down(Keys.Right), Wait(() => car.GetLevelMoney() == 500), Down());
			// Waiting until the first coin pays 500 keeps the money check exact. The car is then
			// placed 12 units past the finish.
			Move(car, Level.GetCurrentLevel().GetFinish() + 12, car.GetTrackingBody().Position.Y);
			Do(Wait(() => StateManager.GetState() == GameState.Finished));
			Assert.True(car.IsWinner && car.IsNewRecord);
			// The win message is a static field of PlayScreen, so it is read from the type.
			Assert.True(Get<WinnerMessage>(typeof(PlayScreen), "_winMessage").Visible);
			Assert.True(Get<Continue>(play, "contBtn").Visible);
			// The money counter climbs to the level's 500 after the finish.
			Do(Wait(() => Get<int>(play, "moneyCounter") == 500));
			Assert.Equal(1, Count("play success"));

			PlayerState state = PlayerState.GetInstance();
			Assert.Equal((2, 500, car.GetLevelTime()), (state.LastUnlockedLevel, state.GetLevelMoney(1), state.GetLevelTime(1)));
			Android.Content.ISharedPreferences saved = new Android.App.Activity().GetSharedPreferences("chase", Android.Content.FileCreationMode.Private);
			// The money string holds one entry per level, nine in all, and only level one has
			// earned anything.
			Assert.Equal((2, "500,0,0,0,0,0,0,0,0"), (saved.GetInt("level", 0), saved.GetString("money", null)));

			Do(Keys.Enter);
			// Continue loads level two and puts the progress screen on top.
			Assert.Equal(2, Level.GetCurrentLevel().GetNumber());
			Assert.IsType<ProgressScreen>(Top);
		}

		[Fact]
		public void PositionsCountCarsAheadAndFinishOrderDecidesALossThatReplays()
		{
			StartGame();
			PlayScreen play = Race();
			Level level = Level.GetCurrentLevel();
			BaseCar car = Level.GetPlayerCar(), bus = level.Cars[0];
			// The player starts third, behind both rivals. Standing level with the bus puts it
			// first, so a car at the same x is not counted as ahead; one unit behind makes it
			// second.
			Assert.Equal(3, level.GetCurrentCarPosition(car));
			Move(car, X(bus), 0);
			Assert.Equal(1, level.GetCurrentCarPosition(car));
			Move(car, X(bus) - 1, 0);
			Assert.Equal(2, level.GetCurrentCarPosition(car));

			int finish = level.GetFinish();
			Move(bus, finish + 12, 0);
			Do(Wait(() => bus.SecondsSinceFinish > 0));
			Move(car, finish + 12, 0);
			Do(Wait(() => car.SecondsSinceFinish > 0));
			// Finish order, not place on the track, decides the result: the bus finished first, so
			// the player lost.
			Assert.Equal((1, 2), (level.GetCarPosition(bus), level.GetCarPosition(car)));
			Assert.False(car.IsWinner);
			Do(Wait(() => StateManager.GetState() == GameState.Finished), Frame);
			Assert.True(Get<LoserMessage>(typeof(PlayScreen), "_loseMessage").Visible);
			Assert.False(Get<Continue>(play, "contBtn").Visible);
			Assert.True(Get<Replay>(play, "replayBtn").Visible);
			// A loss unlocks nothing.
			Assert.Equal(1, PlayerState.GetInstance().LastUnlockedLevel);

			Do(Keys.Enter);
			// Replay builds a new Level object for the same level one.
			Assert.NotSame(level, Level.GetCurrentLevel());
			Assert.Equal(1, Level.GetCurrentLevel().GetNumber());
			Assert.IsType<ProgressScreen>(Top);
		}

		[Fact]
		public void TrialClosesLevelTwoWithTheTrialMessageAlsoInAGameStartedAgain()
		{
			StartGame();
			Race(countdown: false);
			// A new game, as after a pause and resume.
			StartGame();
			PlayerState.GetInstance().UnlockLevel();
			// With level two unlocked during the trial, choosing it shows a message box instead of
			// a race, even in the game started again.
			Do(Keys.Enter, Active<LevelsScreen>(), Keys.Tab, Keys.Enter, Wait(() => Top.GetType() == typeof(MessageBoxScreen)));
			Assert.Contains("full version", ((MessageBoxScreen)Top).GetMessage());
			Assert.DoesNotContain(Screens, s => s is PlayScreen);
			// Enter dismisses the message and returns to the levels screen.
			Do(Keys.Enter, Active<LevelsScreen>());
		}

		[Fact]
		public void TrialIsTheDefaultAndPlaysLevelOneOnlyTheFullVersionPlaysLevelTwo()
		{
			StartGame();
			PlayerState.GetInstance().UnlockLevel();
			Race(countdown: false);
			Do(Frame, Frame);
			// Trial mode is on by default, yet level one still plays.
			Assert.True(Guide.IsTrialMode);
			Assert.Equal(GameState.Play, StateManager.GetState());
			Assert.IsType<PlayScreen>(Top);

			// Turning trial off lets the same Tab and Enter start level two.
			Guide.IsTrialMode = false;
			Do(Keys.Escape, Active<LevelsScreen>(), Keys.Tab, Keys.Enter, Wait(() => Top is PlayScreen && Level.GetCurrentLevel().IsLoaded), Frame, Frame);
			Assert.Equal(2, Level.GetCurrentLevel().GetNumber());
			Assert.IsType<PlayScreen>(Top);
			Assert.Equal(GameState.Play, StateManager.GetState());
		}
	}
}
