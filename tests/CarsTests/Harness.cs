using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using CarsApp;
using CarsLibrary;
using CarsLibrary.Cars;
using CarsLibrary.Controls;
using CarsLibrary.Levels;
using CarsLibrary.Levels.Objects;
using CarsLibrary.ScreenSystem;
using CarsLibrary.State;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarsTests
{
	/// <summary>
	/// Each test gets its own preferences folder, a new PlayerState, no preferences wired, no keys
	/// held and the console captured (ads, sounds and intents print there). StartGame wires a game
	/// as the app's StartGame does and Do drives it a frame at a time.
	/// </summary>
	public abstract class Harness : IDisposable
	{
		protected const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		protected readonly StringWriter Out = new StringWriter();
		/// <summary>
		/// Every game a test starts, disposed after it.
		/// </summary>
		internal static readonly List<FarseerPhysicsGame> Started = new List<FarseerPhysicsGame>();
		protected FarseerPhysicsGame Game;
		private readonly TextWriter _console = Console.Out;
		private readonly string _data = Directory.CreateTempSubdirectory("carstests").FullName;

		protected Harness()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", _data);
			Set(typeof(PlayerState), "_instance", null);
			NativeStorage.SetSharedPreferences(null);
			ScreenManager.SetListener(null);
			Console.SetOut(Out);
		}

		public void Dispose()
		{
			Hold();
			Guide.IsTrialMode = true;
			Started.ForEach(g => g.Dispose());
			Started.Clear();
			// Disposing quits SDL but leaves the GL contexts queued for deletion by the next game's
			// run loop, which would then crash: they are gone with SDL already.
			Get<List<IntPtr>>(typeof(GraphicsDevice), "_disposeContexts").Clear();
			Console.SetOut(_console);
			Directory.Delete(_data, true);
		}

		/// <summary>
		/// What Activity1.StartGame wires before it makes the game; then the game's first frames.
		/// </summary>
		protected void StartGame()
		{
			Activity act = new Activity();
			MarketRef.SetActivity(act);
			MarketRef.SetUrl1("market://one");
			MarketRef.SetUrl2("market://two");
			NativeStorage.SetSharedPreferences(act.GetSharedPreferences("chase", FileCreationMode.Private));
			FileLevel.SetAssetManager(act.Assets);
			new AndroidSound(act);
			Game = new FarseerPhysicsGame();
			Started.Add(Game);
			// The pointer starts over the menu's middle button: moved away before the first frame
			// (the window then moves under it), then into the window's empty top left corner.
			Mouse.SetPosition(5, 5);
			Game.RunOneFrame();
			Mouse.SetPosition(5, 5);
			Do(Seconds(0.6));
		}

		/// <summary>
		/// Runs the steps, one frame per step (see Steps).
		/// </summary>
		protected void Do(params object[] steps)
		{
			foreach (object frame in Steps(steps))
			{
				Game.RunOneFrame();
			}
		}

		/// <summary>
		/// Frames for the steps: a key is pressed for two frames and released for two, a point is
		/// touched for a frame and released for two, a condition is waited for (up to 20 s, then
		/// TimeoutException), an action is run in a frame, anything else is one frame.
		/// </summary>
		internal static IEnumerable<object> Steps(IEnumerable<object> steps)
		{
			foreach (object step in steps)
			{
				if (step is Keys key)
				{
					Hold(key);
					yield return null;
					yield return null;
					Hold();
					yield return null;
					yield return null;
				}
				else if (step is Point touch)
				{
					// Mouse buttons cannot be injected here, so a click is a touch (the game's own input).
					foreach (TouchLocationState state in new[] { TouchLocationState.Pressed, TouchLocationState.Released })
					{
						typeof(TouchPanel).GetMethod("AddEvent", Any, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) })
							.Invoke(null, new object[] { 1, state, touch.ToVector2() });
						yield return null;
					}
					yield return null;
				}
				else if (step is Func<bool> done)
				{
					DateTime end = DateTime.Now.AddSeconds(20);
					while (!done())
					{
						if (DateTime.Now > end) throw new TimeoutException("waited in vain over " + string.Join(", ", Screens.Select(x => x.GetType().Name)));
						yield return null;
					}
				}
				else
				{
					(step as Action)?.Invoke();
					yield return null;
				}
			}
		}

		/// <summary>
		/// A step that is just one frame.
		/// </summary>
		protected static readonly object Frame = new object();

		protected static Func<bool> Wait(Func<bool> done)
		{
			return done;
		}

		protected static Func<bool> Seconds(double s)
		{
			DateTime end = DateTime.MinValue;
			return () => (end == DateTime.MinValue ? end = DateTime.Now.AddSeconds(s) : end) <= DateTime.Now;
		}

		/// <summary>
		/// A step that holds the keys (none: releases all).
		/// </summary>
		protected static Action Down(params Keys[] keys)
		{
			return () => Hold(keys);
		}

		protected static void Hold(params Keys[] keys)
		{
			typeof(Keyboard).GetMethod("SetKeys", Any).Invoke(null, new object[] { keys.ToList() });
		}

		/// <summary>
		/// The screen stack of the game made last.
		/// </summary>
		protected static List<GameScreen> Screens
		{
			get { return Get<List<GameScreen>>(FarseerPhysicsGame.GetInstance().ScreenManager, "_screens"); }
		}

		protected static GameScreen Top
		{
			get { return Screens.Last(); }
		}

		protected static Func<bool> Active<T>()
		{
			return () => Top is T && Top.ScreenState == ScreenState.Active;
		}

		/// <summary>
		/// From the main menu opens level 1 and waits until it has loaded, and with countdown until
		/// the countdown is over.
		/// </summary>
		internal PlayScreen Race(bool countdown = true)
		{
			Do(Keys.Enter, Active<LevelsScreen>(), Keys.Enter, Wait(() => Top is PlayScreen && Level.GetCurrentLevel().IsLoaded));
			PlayScreen play = (PlayScreen)Top;
			if (countdown) Do(Wait(() => Get<StartTimer>(play, "startTimer").IsOver));
			return play;
		}

		/// <summary>
		/// A field of the object, or a static one of the type given as o.
		/// </summary>
		protected static T Get<T>(object o, string field)
		{
			return (T)Field(o, field).GetValue(o is Type ? null : o);
		}

		protected static void Set(object o, string field, object value)
		{
			Field(o, field).SetValue(o is Type ? null : o, value);
		}

		private static FieldInfo Field(object o, string name)
		{
			Type t = o as Type ?? o.GetType();
			while (t.GetField(name, Any) == null) t = t.BaseType;
			return t.GetField(name, Any);
		}

		/// <summary>
		/// Moves the car's body and wheels so its front wheel is at x, y.
		/// </summary>
		protected static void Move(BaseCar car, float x, float y)
		{
			Vector2 d = new Vector2(x, y) - car.GetTrackingBody().Position;
			foreach (string part in new[] { "_car", "_wheelBack", "_wheelFront" }) Get<Body>(car, part).Position += d;
		}

		protected static float X(BaseCar car)
		{
			return car.GetTrackingBody().Position.X;
		}

		/// <summary>
		/// Where the current level's objects of that kind stand, left to right.
		/// </summary>
		protected static float[] Xs<T>()
		{
			return Get<List<LevelObject>>(Level.GetCurrentLevel(), "levelObjects").OfType<T>()
				.Select(o => (o as LevelObject).GetTrackingBody().Position.X).OrderBy(x => x).ToArray();
		}
	}

	/// <summary>
	/// The app's activity, its lifecycle driven as the host launcher drives it. Each game it starts
	/// runs the script given for it (see Harness.Steps), one frame per step, and is ended when the
	/// script runs out (Ended) unless it ended itself before.
	/// </summary>
	class App : Activity1, IStateListener
	{
		private readonly Func<FarseerPhysicsGame, IEnumerable<object>> _script;
		public readonly List<FarseerPhysicsGame> Games = new List<FarseerPhysicsGame>();
		public bool Ended;

		public App(Func<FarseerPhysicsGame, IEnumerable<object>> script)
		{
			_script = script;
		}

		void IStateListener.OnScreenChanged(string name)
		{
			OnScreenChanged(name);
			FarseerPhysicsGame g = FarseerPhysicsGame.GetInstance();
			if (!Games.Contains(g))
			{
				Games.Add(g);
				Harness.Started.Add(g);
				// As StartGame in Harness: the pointer is moved off the menu, then into the corner.
				Mouse.SetPosition(5, 5);
				Action corner = () => Mouse.SetPosition(5, 5);
				g.Components.Add(new Driver(this, g, Harness.Steps(_script(g).Prepend(corner)).GetEnumerator()));
			}
		}

		private sealed class Driver : GameComponent
		{
			private readonly App _app;
			private readonly IEnumerator<object> _frames;

			public Driver(App app, Game game, IEnumerator<object> frames) : base(game)
			{
				_app = app;
				_frames = frames;
			}

			public override void Update(GameTime gameTime)
			{
				if (!_frames.MoveNext())
				{
					_app.Ended = true;
					Game.Exit();
				}
			}
		}
	}
}
