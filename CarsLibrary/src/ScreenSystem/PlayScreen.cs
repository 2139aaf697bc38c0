/*
 * Runs one race level on the physics world: it loads the current level and the player's car, lays
 * out the on-screen controls and result messages, and moves the race through the Menu, Play and
 * Finished game states. Reset rebuilds all of this and is called on first load and again on
 * continue or replay. Update runs the countdown, car, level, controls and messages while the level
 * is loaded. While it is not loaded, Update advances level loading one step after each drawn
 * frame, because Draw sets the flag that Update consumes. HandleInput starts the race, routes
 * input to the active buttons and handles continue, replay and exit. Draw paints the sky, then the
 * world in camera space, then the HUD in screen space.
 */
using System;
using System.Globalization;
using System.Text;
using CarsLibrary.Cars;
using CarsLibrary.Controls;
using CarsLibrary.DrawingSystem;
using CarsLibrary.Levels;
using CarsLibrary.Messages;
using CarsLibrary.State;
using FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.ScreenSystem
{
	internal class PlayScreen : PhysicsGameScreen, IDemoScreen
	{


		#region Class Members

		/// <summary>
		/// Set from PlatformSettings in LoadContent and passed to every control, message and the
		/// car; HUD text is drawn at twice this scale and result text at three times.
		/// </summary>
		private float _scale;
		private const float MaxSpeed = 50f;

		/// <summary>
		/// Static, so it is created once in Reset and shared by every PlayScreen; HandleInput uses
		/// it to leave the screen on levels above 1 in trial mode.
		/// </summary>
		private static IVersionCheck vCheck;

		/// <summary>
		/// HUD text anchors in screen pixels at the top left, stacked 20 pixels apart.
		/// </summary>
		private static readonly Vector2 timeTextPos = new Vector2(5, 5);
		private static readonly Vector2 speedTextPos = new Vector2(5, 25);
		private static readonly Vector2 posTextPos = new Vector2(5, 45);

		private BaseCar playerCar;
		private Accelerate accBtn;
		private Break breakBtn;
		private RecoverControl recoverBtn;
		private Replay replayBtn;
		private Exit exitBtn;
		private Continue contBtn;
		private StartTimer startTimer;
		private TurboControl turboBtn;
		private DynamiteControl dynamiteBtn;
		private DropControl dropBtn;

		public const bool EDIT_MODE = false;
		/// <summary>
		/// Static, but SetUpMessages replaces both messages on every Reset.
		/// </summary>
		private static WinnerMessage _winMessage;
		private static LoserMessage _loseMessage;
		/// <summary>
		/// Placed one message height above the win message by SetUpMessages; the end-of-race money
		/// and time lines are drawn from here.
		/// </summary>
		private static Vector2 _textPosition;
		private Color textColor = Color.DarkOrchid;

		Rectangle rec = new Rectangle(1, 1, 200, 100);

		/// <summary>
		/// Makes the unlock in HandleInput run at most once per race; Reset clears it.
		/// </summary>
		private bool levelUnlocked;
		/// <summary>
		/// Position seen on the previous draw, so the leader sound plays only when the position
		/// changes to 1.
		/// </summary>
		private int oldPos = 1;
		/// <summary>
		/// Set by Draw and cleared by Update, which limits level loading to one step per rendered
		/// frame.
		/// </summary>
		private bool rendered;
		private bool successSoundPlayed;
		private Texture2D _gradientTexture;
		/// <summary>
		/// Money value shown while it counts up to the level's money in DrawText.
		/// </summary>
		private int moneyCounter;

		#endregion

		#region Demo Methods
		public PlayScreen() { }

		public string GetTitle()
		{
			return "Play!";
		}

		public string GetDetails()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine("TODO: Add sample description!");
			sb.AppendLine(string.Empty);
			sb.AppendLine("GamePad:");
			sb.AppendLine("  - Exit to menu: Back button");
			sb.AppendLine(string.Empty);
			sb.AppendLine("Keyboard:");
			sb.AppendLine("  - Exit to menu: Escape");
			return sb.ToString();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Gravity and scale must be set before Reset, because Reset passes _scale to every
		/// control, message and the car it creates.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
			AssetCreator.Initialize(ScreenManager.SpriteBatch.GraphicsDevice, ScreenManager.Content);

			World.Gravity = PlatformSettings.GetGravity();
			HasCursor = true;
			EnableCameraControl = true;
			HasVirtualStick = true;
			_scale = PlatformSettings.GetScale();

			Reset();
		}

		/// <summary>
		/// Unloads only the current level; controls, messages and the car are not touched here.
		/// </summary>
		public override void UnloadContent()
		{
			Level.GetCurrentLevel().Unload();
		}


		/// <summary>
		/// Setting the state to Menu lets the next HandleInput call start the race. The start timer
		/// is built once and then only reset on later races.
		/// </summary>
		private void Reset()
		{
			StateManager.SetState(GameState.Menu);
			levelUnlocked = false;
			if (startTimer == null)
			{

				startTimer = new StartTimer(World, _scale, ScreenManager.Content, new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2 - 70, ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 2.7f));
			}
			startTimer.Reset();
			rendered = false;
			moneyCounter = 0;
			successSoundPlayed = false;
            if (vCheck == null)
            {
                vCheck = new VersionCheck(this);
            }
			// With no level selected yet, the race defaults to level 1.
			if (Level.GetCurrentLevel() == null)
			{
				Level.SetCurrentLevel(1);
			}

			// Removes bodies from the previous race before the controls, messages, level and car
			// are created in the same world again.
			World.Clear();

			SetUpControls();
			SetUpMessages();

			Camera.ResetCamera();
			Camera.MinRotation = -0.01f;
			Camera.MaxRotation = 0.01f;
			Camera.Rotation = 0.00f;
			Camera.Zoom = PlatformSettings.GetZoom();

			// A new content manager with the screen's root directory is made on each Reset; the
			// level and the car load their assets through it.
			ContentManager cManager = new global::Microsoft.Xna.Framework.Content.ContentManager(FarseerPhysicsGame.GetInstance().Services);
			cManager.RootDirectory = ScreenManager.Content.RootDirectory;
			Level.GetCurrentLevel().Init(cManager, World, _scale);
			// The car type comes from the player's saved state, and its start point comes from the
			// level's player X and shared start Y.
			playerCar = BaseCar.CreateByType(World, _scale, cManager, new Vector2(Level.GetCurrentLevel().GetPlayerStartX(), Level.GetCurrentLevel().GetCarsStartY()), PlayerState.GetInstance().CurrentCar);
			playerCar.SetPlayerCar();
			Level.SetPlayerCar(playerCar);
			// The camera follows the car's tracking body and is clamped to these world bounds.
			Camera.TrackingBody = playerCar.GetTrackingBody();
			Camera.EnableTracking = true;
			Camera.MinPosition = new Vector2(0f, -1000f);
			Camera.MaxPosition = new Vector2(30000f, -10f);
		}




		public float GetScale()
		{
			return _scale;
		}

		#endregion

		#region  Private Methods

		/// <summary>
		/// Places buttons with 10-pixel margins. On an 800-pixel-wide viewport with a 100-pixel
		/// accelerate button, X = 800 - 10 - 100 = 690. Replay, exit and continue share the anchor
		/// (Right/2, Bottom/1.7). Replay and continue move right by half the replay width and exit
		/// moves left by 1.5 times its own width. Continue and replay therefore use the same slot,
		/// and UpdateMessages shows only one of them.
		/// </summary>
		private void SetUpControls()
		{
			accBtn = new Accelerate(World, _scale, ScreenManager.Content,
									new Vector2(1, 0));
			accBtn.Position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right - 10 - accBtn.Width,
											  ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom - accBtn.Height - 10);

			breakBtn = new Break(World, _scale, ScreenManager.Content, new Vector2(1, 0));

			breakBtn.Position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Left + 10,
											ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom - breakBtn.Height - 10);

			recoverBtn = new RecoverControl(World, _scale, ScreenManager.Content, new Vector2(0, 0), Camera);
			recoverBtn.Position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2 - recoverBtn.Width / 2,
											  ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 2 - recoverBtn.Height);

			replayBtn = new Replay(World, _scale, ScreenManager.Content, new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2,
																					 ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 1.7f));
			replayBtn.Position += new Vector2(replayBtn.Width / 2, 0);

			exitBtn = new Exit(World, _scale, ScreenManager.Content, new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2,
																				 ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 1.7f));
			exitBtn.Position -= new Vector2(exitBtn.Width * 1.5f, 0);

			contBtn = new Continue(World, _scale, ScreenManager.Content, new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2,
																					 ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 1.7f));
			contBtn.Position += new Vector2(replayBtn.Width / 2, 0);

			// Top-right row, right to left: turbo at the right edge, then dynamite and drop, each
			// 10 pixels to the left of the previous button.
			Vector2 upper = new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right - 10,
										10);
			turboBtn = new TurboControl(World, _scale, ScreenManager.Content, upper);
			turboBtn.Position = turboBtn.Position - new Vector2(turboBtn.Width, 0);
			dynamiteBtn = new DynamiteControl(World, _scale, ScreenManager.Content, turboBtn.Position);
			dynamiteBtn.Position = dynamiteBtn.Position - new Vector2(dynamiteBtn.Width + 10, 0);
			dropBtn = new DropControl(World, _scale, ScreenManager.Content, dynamiteBtn.Position);
			dropBtn.Position = dynamiteBtn.Position - new Vector2(dropBtn.Width + 10, 0);
		}

		/// <summary>
		/// Both messages are centred horizontally a quarter of the way down; only one is made
		/// visible by UpdateMessages.
		/// </summary>
		private void SetUpMessages()
		{
			_winMessage = new WinnerMessage(World, _scale, ScreenManager.Content,
											new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2,
														ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 4));
			_loseMessage = new LoserMessage(World, _scale, ScreenManager.Content,
											new Vector2(ScreenManager.GraphicsDevice.Viewport.Bounds.Right / 2,
														ScreenManager.GraphicsDevice.Viewport.Bounds.Bottom / 4));
			_textPosition = _winMessage.Position - new Vector2(0, _winMessage.Height);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
										bool coveredByOtherScreen)
		{
			if (Level.GetCurrentLevel().IsLoaded)
			{
				if (StateManager.GetState() != GameState.Menu)
				{
					Camera.TrackingBody = playerCar.GetTrackingBody();
					// During the countdown only the timer advances, and only while this screen is
					// active; the car, level and controls wait until it is over.
					if (startTimer.IsOver)
					{
						playerCar.Update(gameTime, null);
						Level.GetCurrentLevel().Update(gameTime, playerCar);
						UpdateControls(gameTime);
						UpdateMessages(gameTime);

						if (StateManager.GetState() == GameState.Play && !playerCar.IsFinished)
						{
							// Race time grows only in Play and until the car finishes; a 16 ms
							// frame adds 16.
							playerCar.AddTime(gameTime.ElapsedGameTime.Milliseconds);
						}
					}
					else
					{
						if (startTimer.IsOver == false && Level.GetCurrentLevel().IsLoaded && ScreenState == ScreenState.Active)
						{
							startTimer.Update(gameTime);
						}
					}
				}
			}
			else
			{
				// Loads one step of the level, then waits for the next Draw before loading
				// another.
				if (rendered)
				{
					Level.GetCurrentLevel().LoadNextStep(World, _scale);
					rendered = false;
				}
			}
			if (ScreenState == ScreenState.Active || ScreenState != ScreenState.Active)
			{
				base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			}
		}

		/// <summary>
		/// Driving buttons get updates during Play, and the recover button is visible only while
		/// the car is stuck; in any other state only the end-of-race buttons update.
		/// </summary>
		private void UpdateControls(GameTime gameTime)
		{
			if (StateManager.GetState() == GameState.Play)
			{
				recoverBtn.Visible = playerCar.IsStuck;
				breakBtn.Update(gameTime);
				accBtn.Update(gameTime);
				recoverBtn.Update(gameTime);
				turboBtn.Update(gameTime);
				dynamiteBtn.Update(gameTime);
				dropBtn.Update(gameTime);
			}
			else
			{
				exitBtn.Update(gameTime);
				replayBtn.Update(gameTime);
				contBtn.Update(gameTime);
			}

		}

		/// <summary>
		/// Two seconds after the car finishes, the state moves from Play to Finished once. A winner
		/// sees the win message with exit and continue paired to each other. Anyone else sees the
		/// lose message with exit and replay paired.
		/// </summary>
		private void UpdateMessages(GameTime gameTime)
		{
			if (playerCar.IsFinished)
			{
				if (playerCar.SecondsSinceFinish > 2)
				{
					if (StateManager.GetState() == GameState.Play)
					{
						StateManager.SetState(GameState.Finished);
						if (playerCar.IsWinner)
						{
							if (_winMessage.Visible == false)
							{
								_winMessage.Visible = true;
								_loseMessage.Visible = false;
								exitBtn.Visible = true;
								contBtn.Visible = true;
								exitBtn.SetPlayControl(contBtn);
								contBtn.SetExitControl(exitBtn);
							}
						}
						else
						{
							if (_loseMessage.Visible == false)
							{
								_winMessage.Visible = false;
								_loseMessage.Visible = true;
								replayBtn.Visible = true;
								exitBtn.Visible = true;
								exitBtn.SetPlayControl(replayBtn);
								replayBtn.SetExitControl(exitBtn);
							}
						}
					}
				}
			}

		}

		
		public override void HandleInput(InputHelper input, GameTime gameTime)
		{
			// In trial mode any level above 1 removes this screen and shows the trial dialog; the
			// rest of this method still runs.
			if (Level.GetCurrentLevel().GetNumber() > 1 && vCheck.IsTrial())
			{
				ScreenManager.RemoveScreen(this);
				vCheck.ShowTrialDialog();
			}

			// Driving input is routed before the Menu check below, so the call that starts the
			// race does not also feed its input to these buttons.
			if (StateManager.GetState() == GameState.Play)
			{
				breakBtn.HandleInput(input, gameTime);
				accBtn.HandleInput(input, gameTime);
				recoverBtn.HandleInput(input, gameTime);
				turboBtn.HandleInput(input, gameTime);
				dynamiteBtn.HandleInput(input, gameTime);
				dropBtn.HandleInput(input, gameTime);
			}

			if (StateManager.GetState() == GameState.Menu)
			{
				// The first call after Reset snaps the camera to the car, enters Play and starts
				// the car's clock; race time is still only added once the countdown ends.
				Camera.Position = playerCar.GetTrackingBody().Position;
				StateManager.SetState(GameState.Play);
				playerCar.StartTime();
			}
			if (StateManager.GetState() == GameState.Finished)
			{
				replayBtn.HandleInput(input, gameTime);
				contBtn.HandleInput(input, gameTime);
				exitBtn.HandleInput(input, gameTime);
				// Unlocks only when the won level is the newest unlocked one, so replaying an
				// earlier level unlocks nothing; progress is saved right away.
				if (!levelUnlocked && playerCar.IsWinner)
				{
					if (Level.GetCurrentLevel().GetNumber() == PlayerState.GetInstance().LastUnlockedLevel)
					{
						PlayerState.GetInstance().UnlockLevel();
						PlayerState.GetInstance().Save();
						levelUnlocked = true;
					}
				}
				// Tab moves focus between continue and replay.
				if (input.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Tab))
				{
					contBtn.ChangeFocus();
					replayBtn.ChangeFocus();
				}
				// Continue loads the last unlocked level, which after a win on the newest level is
				// the level just unlocked. A progress screen is registered as the level's load
				// monitor, and Reset then rebuilds the race while the level loads step by step
				// from Update.
				if (contBtn.IsPressed(input) || (contBtn.IsKeyPressed(input)))
				{
					Level.SetCurrentLevel(PlayerState.GetInstance().LastUnlockedLevel);
					ProgressScreen progScreen = new ProgressScreen();
					Level.GetCurrentLevel().SetLevelLoadMonitor(progScreen);
					progScreen.SetGameScreen(this);
					ScreenManager.AddScreen(progScreen);
					Reset();
				}
				else if (replayBtn.IsPressed(input) || (replayBtn.IsKeyPressed(input)))
				{
					Level.SetCurrentLevel(Level.GetCurrentLevel().GetNumber());
					ProgressScreen progScreen = new ProgressScreen();
					Level.GetCurrentLevel().SetLevelLoadMonitor(progScreen);
					progScreen.SetGameScreen(this);
					ScreenManager.AddScreen(progScreen);
					Reset();
				}
				else if (exitBtn.IsPressed(input) || (exitBtn.IsKeyPressed(input)))
				{
					// Setting Menu before removal leaves the shared state where a later Reset also
					// leaves it.
					StateManager.SetState(GameState.Menu);
					ScreenManager.RemoveScreen(this);
				}
			}

			base.HandleInput(input, gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
			// Marks a frame as drawn so Update may run the next level-load step.
			rendered = true;
			// The sky is stretched over the whole viewport in its own untransformed batch, so it
			// stays fixed while the camera moves.
			if (Level.GetCurrentLevel().GetSkyTexture() != null)
			{
				ScreenManager.SpriteBatch.Begin();
				ScreenManager.SpriteBatch.Draw(Level.GetCurrentLevel().GetSkyTexture(), ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
				ScreenManager.SpriteBatch.End();
			}
			if (Level.GetCurrentLevel().IsLoaded)
			{
				ScreenManager.SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.View);

				// The level's back layer, then the car, then the level's front layer, so front
				// scenery covers the car.
				Level.GetCurrentLevel().Draw(ScreenManager.SpriteBatch, Camera);
				playerCar.Draw(ScreenManager.SpriteBatch, Camera);
				Level.GetCurrentLevel().DrawFront(ScreenManager.SpriteBatch, Camera);

				ScreenManager.SpriteBatch.End();

				// Second batch without a camera transform for the HUD. Item buttons appear only
				// when the car holds that item, and the countdown appears only until it ends.
				ScreenManager.SpriteBatch.Begin();
				breakBtn.Draw(ScreenManager.SpriteBatch);
				accBtn.Draw(ScreenManager.SpriteBatch);
				if (playerCar.HasTurbo)
				{
					turboBtn.Draw(ScreenManager.SpriteBatch);
				}
				if (playerCar.HasDynamite)
				{
					dynamiteBtn.Draw(ScreenManager.SpriteBatch);
				}
				if (playerCar.HasBlock)
				{
					dropBtn.Draw(ScreenManager.SpriteBatch);
				}

				_winMessage.Draw(ScreenManager.SpriteBatch);
				_loseMessage.Draw(ScreenManager.SpriteBatch);
				DrawText(ScreenManager.SpriteBatch, gameTime);

				replayBtn.Draw(ScreenManager.SpriteBatch);
				exitBtn.Draw(ScreenManager.SpriteBatch);
				contBtn.Draw(ScreenManager.SpriteBatch);
				if (!startTimer.IsOver)
				{
					startTimer.Draw(ScreenManager.SpriteBatch);
				}
				recoverBtn.Draw(ScreenManager.SpriteBatch);
				ScreenManager.SpriteBatch.End();
			}


		}

		/// <summary>
		/// Once a result message shows and more than 4 seconds have passed since the finish, the
		/// success sound plays once. Money then counts up by 5 per frame: for 20 it shows 0, 5, 10,
		/// 15, 20 and then holds at 20. Otherwise the live race HUD is drawn.
		/// </summary>
		private void DrawText(SpriteBatch sb, GameTime gameTime)
		{
			if ((_winMessage.Visible || _loseMessage.Visible) && playerCar.SecondsSinceFinish > 4)
			{
				if (successSoundPlayed == false)
				{
					successSoundPlayed = true;
					Sound.PlaySuccess();
				}
				if (moneyCounter < playerCar.GetLevelMoney())
				{
					moneyCounter = moneyCounter + 5;
				}
				else
				{
					moneyCounter = playerCar.GetLevelMoney();
				}

				SpriteFont moneyFont = ScreenManager.Fonts.DetailsFont;
				sb.DrawString(moneyFont, "Money: +" + moneyCounter + "$",
									 _textPosition, Color.Brown,
									 0f, Vector2.Zero, (_scale * 3), SpriteEffects.None, 0f);

				// Minutes, two-digit seconds and unpadded milliseconds, so 83,045 ms reads
				// "1:23:45".
				TimeSpan ts = TimeSpan.FromMilliseconds(playerCar.GetLevelTime());
				string isnew = string.Empty;
				if (playerCar.IsNewRecord)
				{
					isnew = " New Record !!!";
				}
				sb.DrawString(moneyFont, "Time: " + ts.Minutes + ":" + ts.Seconds.ToString("00") + ":" + ts.Milliseconds + isnew,
									  _textPosition + new Vector2(0, moneyFont.MeasureString("M").Y + 15), textColor,
									  0f, Vector2.Zero, (_scale * 3), SpriteEffects.None, 0f);
			}
			else
			{
				// Popup background 200 * _scale wide and 80 high, faded with the screen transition
				// at 60 percent opacity; the texture loads on first use.
				Rectangle rec = new Rectangle(1, 1, (int)(200 * _scale), 80);
				if (_gradientTexture == null)
				{
					_gradientTexture = ScreenManager.Content.Load<Texture2D>("Common/popup");
				}

				Color color = Color.White * TransitionAlpha * 0.6f;
				sb.Draw(_gradientTexture, rec, color);

				SpriteFont labelFont = ScreenManager.Fonts.DetailsFont;
				TimeSpan ts = TimeSpan.FromMilliseconds(playerCar.GetLevelTime());
				sb.DrawString(labelFont, "Time: " + ts.Minutes + ":" + ts.Seconds.ToString("00") + ":" + ts.Milliseconds,
									timeTextPos, Color.Wheat,
									0f, Vector2.Zero, (_scale * 2), SpriteEffects.None, 0f);

				// Shown speed is the car's speed times 3, with one decimal.
				sb.DrawString(labelFont, "Speed: " + (playerCar.Speed * 3).ToString("0.0"),
									 speedTextPos, Color.Brown,
									 0f, Vector2.Zero, (_scale * 2), SpriteEffects.None, 0f);

				DrawPosition(sb, labelFont, gameTime);
			}


		}

		/// <summary>
		/// Skipped after the finish. Otherwise it asks the level for the car's rank and plays the
		/// leader sound when the rank changes to 1, unless the car is recovering.
		/// </summary>
		private void DrawPosition(SpriteBatch sb, SpriteFont font, GameTime gameTime)
		{
            if (playerCar.IsFinished)
            {
                return;
            }
			int pos = Level.GetCurrentLevel().GetCurrentCarPosition(playerCar);
			Color color = Color.SkyBlue;

			if (oldPos != pos && pos == 1 && !playerCar.IsRecovering)
			{
				Sound.PlayLeader();
			}
			oldPos = pos;
			if (pos == 1)
			{
				// Total tenths of a second modulo 5 picks yellow for 100 ms out of every 500 and
				// gold for the rest, so first place flashes.
				if (((int)gameTime.TotalGameTime.TotalMilliseconds / 100) % 5 == 0)
				{
					color = Color.Yellow;
				}
				else
				{
					color = Color.Gold;
				}
			}
			sb.DrawString(font, "Position: " + pos.ToString(CultureInfo.InvariantCulture),
								  posTextPos, color,
								  0f, Vector2.Zero, (_scale * 2), SpriteEffects.None, 0f);

		}
		#endregion
	}
}
