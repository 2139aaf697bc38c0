using System;
using System.Collections.Generic;
using CarsLibrary.Cars;
using CarsLibrary.State;
using CarsLibrary.Levels;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CarsLibrary.ScreenSystem
{

    /// <summary>
    /// This screen is displayed when the user presses level button(play button) from main menu
    /// It contains buttons each represting a level
    /// </summary>
	class LevelsScreen : PhysicsGameScreen {
		#region Fields

		/// <summary>
		/// Order matters: the nine level buttons come first, in level order, then the exit button.
		/// Level n is at index n-1.
		/// </summary>
		protected List<MenuButton> buttons = new List<MenuButton>();
		/// <summary>
		/// Index in buttons of the focused button.
		/// </summary>
		protected int _selectedEntry;
		protected MenuButton exitBtn;
		/// <summary>
		/// A single progress screen is reused for every level started from here.
		/// </summary>
		private ProgressScreen ps = new ProgressScreen();
		private const int step=40;

		#endregion

		#region Methods
		
		public LevelsScreen() { }

		public virtual string GetTitle() {
			return "Levels";
		}

		public override void LoadContent() {
			base.LoadContent();
			CreateButtons();
		}

		public override void UnloadContent() { }

		protected virtual void CreateButtons() {
			buttons.Clear();
			_selectedEntry = 0;
			Texture2D bt1 = ScreenManager.Content.Load<Texture2D>("Levels/1/levelButton");
			int bw = bt1.Width;
			int bh = bt1.Height+10;
			int yValue =bt1.Height/2;                   
			// Centres three columns of width bw+step. With an 800 wide viewport and bw = 100: (800
			// - 420)/2 + 50 = 240, so the columns are at 240, 380 and 520. The first row's centre
			// is half a button down, so its top edge sits at 0.
			int xValue = (ScreenManager.GraphicsDevice.Viewport.Width - 3 * (bw+step)) / 2 + bw/2;
			//create the buttons and add the 3x3 grid to the buttons collection
			buttons.Add(new LevelButton(bt1, ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue,yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/2/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue +bw+step,yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/3/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue +2*(bw+step),yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/4/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue,bh+yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/5/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue+bw+step,bh+yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/6/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue +2*(bw+step),bh+yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/7/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue,2*bh+yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/8/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2((xValue+bw+step), 2*bh+yValue), this));
			buttons.Add(new LevelButton(ScreenManager.Content.Load<Texture2D>("Levels/9/levelButton"), ScreenManager.Content.Load<Texture2D>("Samples/Buttons/frame"), false, new Vector2(xValue +2*(bw+step),2*bh+yValue), this));
			// add an extra exit button in the center of the bottom edge
			AddExitBtn();

			//set first button to be focused
		    buttons[_selectedEntry].Hover = true;

			//load the hook sprite
			checkTxt=ScreenManager.Content.Load<Texture2D>("Samples/Buttons/check");
		}

		/// <summary>
		/// Places the exit button so its scaled bottom edge touches the bottom of the viewport.
		/// With height 480 and a 100 high texture, y = 480 - 0.7*100/2 = 445.
		/// </summary>
		protected void AddExitBtn() {
			float scale = 0.7f;
			exitBtn = new MenuButton(
				ScreenManager.Content.Load<Texture2D>("Samples/Buttons/exit"),
				false,
				new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, (float)ScreenManager.GraphicsDevice.Viewport.Height-(scale)*(float)ScreenManager.Content.Load<Texture2D>("Samples/Buttons/exit").Height/2),
				this);
			exitBtn.SetBaseScale(scale);
			exitBtn.Enabled = true;
			buttons.Add(exitBtn);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			// i counts only level buttons, so the nth level is enabled when n <=
			// LastUnlockedLevel. The exit button keeps its Enabled value.
			int i = 1;
			foreach (MenuButton mb in buttons) {
				mb.Update(gameTime);
				if (mb is LevelButton) {
					mb.Enabled = i <= PlayerState.GetInstance().LastUnlockedLevel;
					i++;
				}
			}
		}

		/// <summary>
		/// Skips disabled buttons and wraps to index 0 past the end. With 3 levels unlocked and
		/// focus on level 3, Tab lands on exit, and the next Tab goes back to level 1.
		/// </summary>
		private void ChangeFocus() {
			buttons[_selectedEntry].Hover = false;
			_selectedEntry++;
			// if next button is disabled pass through it
			while (_selectedEntry < buttons.Count && !buttons[_selectedEntry].Enabled) {
				buttons[_selectedEntry].Hover = false;
				_selectedEntry++;
			}
			if (_selectedEntry >= buttons.Count) _selectedEntry = 0;
			buttons[_selectedEntry].Hover = true;
		}

		public override void HandleInput(InputHelper input, GameTime gameTime) {
			// Input is ignored while another screen, such as the progress screen, is on top.
			if (ScreenState != ScreenState.Active)	return;
			base.HandleInput(input, gameTime);
			// if there is a cursor valid then handle input acordingly
			if (input.IsCursorValid) {
				// the button selection state changes when tab is pressed
				if (input.IsNewKeyPress(Keys.Tab)) {
					ChangeFocus();
					return;
				} else {
					// if one button from the menu is colided by the mouse cursor then focus the button
					int i=0;
					// Disabled buttons cannot take focus by mouse. If buttons overlap, the last
					// one hit wins.
					foreach (MenuButton mb in buttons) {
						if (mb.Enabled&&mb.Collide(input.Cursor)) {
							buttons[_selectedEntry].Hover = false;
							_selectedEntry = i;
							mb.Hover = true;
						}
						i++;
					}
				}
			} else {
				//mouse cursor is renderizable,no focused item in the screen
				RemoveFocus();
			}
			//process click can be overriden by derived classes, instead of overriding handleInput
			ProcessClick(input);
		}

		//processes a click on an item
		protected virtual void ProcessClick(InputHelper input) {
			//mouse button pressed
			if (input.IsNewMouseButtonPress(MouseButtons.LeftButton) || input.IsNewKeyPress(Keys.Enter)) {
				// i counts every button, so i equals the level number for the level buttons. The
				// exit button is checked before the unlock test.
				int i = 1;
				foreach (MenuButton mb in buttons) {
					// find the focused item in the screen; a click counts only on the focused button
					// itself, Enter wherever the cursor is
					if (mb.Hover && (input.IsNewKeyPress(Keys.Enter) || mb.Collide(input.Cursor))) {
						if (mb == exitBtn) {
							// button is an exit button
							ScreenManager.RemoveScreen(this);
							return;
						} else if (i <= PlayerState.GetInstance().LastUnlockedLevel) {
							//button is on of the level buttons
							Sound.PlayButton();
							// The level and its load monitor are set before the play screen is
							// created.
							SetCurrentLevel(i);
							Level.GetCurrentLevel().SetLevelLoadMonitor(ps);
							CreatePlayScreen();
						}
					}
					i++;
				}
			}
		}

		/// <summary>
		/// The progress screen is added after the play screen so it is drawn over it. It keeps the
		/// play screen so a cancel can remove both.
		/// </summary>
		private void CreatePlayScreen() {
			game = new PlayScreen();
			ScreenManager.AddScreen(game);
			ps.SetGameScreen(game);
			ScreenManager.AddScreen(ps);
		}

		private void SetCurrentLevel(int i) {
			Level.SetCurrentLevel(i);
		}

		/// <summary>
		/// Unhovers all level buttons.
		/// </summary>
		private void RemoveFocus() {
			foreach (MenuButton mb in buttons) {
				mb.Hover = false;
			}
		}

		private static Vector2 offsetV=new Vector2(100,60);
		private static Texture2D checkTxt;
		private PlayScreen game;
		private bool colorSwitch = false;

		public override void Draw(GameTime gameTime) {
			int levelNr = 1;
			ScreenManager.SpriteBatch.Begin();
			foreach (MenuButton mb in buttons) {
				mb.Draw();
				// Times are in milliseconds; 0 means no time recorded. 83456 ms shows as
				// "1:23:456". Milliseconds are not padded, so 5 ms shows as "1:23:5".
				if (PlayerState.GetInstance().GetLevelTime(levelNr) > 0) {
					TimeSpan time = TimeSpan.FromMilliseconds(PlayerState.GetInstance().GetLevelTime(levelNr));
					Color timeColor = Color.White;
					// The flag persists across frames, so with an odd number of times the colours
					// swap every frame.
					if (colorSwitch) timeColor = Color.YellowGreen;
					colorSwitch = !colorSwitch;
					ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.DetailsFont,
						"" + time.Minutes + ":" + time.Seconds.ToString("00") + ":" + time.Milliseconds,
						mb.Position + new Vector2(-mb.Width / 2 + 20, 20), timeColor, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
				}
				if (mb is LevelButton) {
					// The check mark marks the newest unlocked level.
					if (PlayerState.GetInstance().LastUnlockedLevel == levelNr) ScreenManager.SpriteBatch.Draw(checkTxt, mb.Position - offsetV, Color.White);
					levelNr++;
				}
			}
			ScreenManager.SpriteBatch.End();
		} 
		#endregion
	}
}
