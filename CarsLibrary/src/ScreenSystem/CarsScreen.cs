using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using CarsLibrary.Cars;
using CarsLibrary.Levels;
using CarsLibrary.State;

namespace CarsLibrary.ScreenSystem {
    /// <summary>
    /// This screen is displayed when the user press shop buttton from main menu
    /// It contains buttons each represgnting a carType
    /// </summary>
	class CarsScreen : LevelsScreen {

		/// <summary>
		/// Offset of the check mark from the centre of the selected car's button.
		/// </summary>
		private static Vector2 offsetV = new Vector2(100, 80);
		private static Texture2D checkTxt;

		public CarsScreen():base(){}

		public override string GetTitle() {
			return "Cars";
		}

		/// <summary>
		/// Lays out a 3x2 grid. Columns start at a quarter of the width and rows at a fifth of the
		/// height. With an 800x480 viewport and a 150x100 button: x = 200, 370, 540 and y = 96,
		/// 216.
		/// </summary>
		protected override void CreateButtons() {
			buttons.Clear();
			int xValue, yValue;
			Viewport vp = ScreenManager.GraphicsDevice.Viewport;
			//x value of car buttons
			xValue = vp.Width / 4;
			//y value of top layer car buttons
			yValue = vp.Height / 5;
			// the first car of the menu, each car has a disctinct method to create it 
			CarButton cb = new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Truck), new Vector2(xValue, yValue), this, CarType.Truck, !PlayerState.GetInstance().OwnsCar(CarType.Truck));
			buttons.Add(cb);
			int stepx = (int)cb.Width + 20;
			int stepy = (int)cb.Height + 20;
			// create rest of cars
			buttons.Add(new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Bus), new Vector2(xValue + stepx, yValue), this, CarType.Bus, !PlayerState.GetInstance().OwnsCar(CarType.Bus)));
			buttons.Add(new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Jeep), new Vector2(xValue + 2 * stepx, yValue), this, CarType.Jeep, !PlayerState.GetInstance().OwnsCar(CarType.Jeep)));
			buttons.Add(new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Beetle), new Vector2(xValue, yValue + stepy), this, CarType.Beetle, !PlayerState.GetInstance().OwnsCar(CarType.Beetle)));
			buttons.Add(new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Coupe), new Vector2(xValue + stepx, yValue + stepy), this, CarType.Coupe, !PlayerState.GetInstance().OwnsCar(CarType.Coupe)));
			buttons.Add(new CarButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/truckBtn"), BaseCar.GetPrice(CarType.Sport), new Vector2(xValue + 2 * stepx, yValue + stepy), this, CarType.Sport, !PlayerState.GetInstance().OwnsCar(CarType.Sport)));
			// This static is declared in this class, so it is the one Draw uses here.
			checkTxt = ScreenManager.Content.Load<Texture2D>("Samples/Buttons/check");
			// add an extra exit button in the center of the bottom edge
			AddExitBtn();
			//set first button to be focused
			buttons[_selectedEntry].Hover = true;
		}

		/// <summary>
        /// processes a click on an item
        /// </summary>
        /// <param name="input"></param>
		protected override void ProcessClick(InputHelper input) {
			if (input.IsNewMouseButtonPress(MouseButtons.LeftButton) || input.IsNewKeyPress(Keys.Enter)) {
				foreach (MenuButton mb in buttons) {
					// A click counts only on the focused button itself, Enter wherever the cursor is.
					if (mb.Hover && (input.IsNewKeyPress(Keys.Enter) || mb.Collide(input.Cursor))) {
						//exit button processing
						if (mb == exitBtn) {
							// If the current screen is in Hidden state, return (another screen was added meanwhile)
							if (ScreenState == ScreenState.Hidden) {
								// Leave the screen in place if another screen has covered it since
								// the click.
								return;
							}
							ScreenManager.RemoveScreen(this);
							return;
						} else if (PlayerState.GetInstance().CurrentCar != ((CarButton)mb).Car) {
							// A purchase is saved before the selection check below, so one click
							// both buys and selects an affordable car. Clicking the current car
							// does nothing.
							if ((mb is CarButton) && PlayerState.GetInstance().TotalMoney >= ((CarButton)mb).Price && !PlayerState.GetInstance().OwnsCar(((CarButton)mb).Car)) {
								Sound.PlayEvac();
								PlayerState.GetInstance().BuyCar(((CarButton)mb).Car);
								((CarButton)mb).HidePrice();
								PlayerState.GetInstance().Save();
							}
							if (PlayerState.GetInstance().OwnsCar(((CarButton)mb).Car)) {
								PlayerState.GetInstance().CurrentCar = ((CarButton)mb).Car;
								Sound.PlayButton();
								PlayerState.GetInstance().Save();
							}
						}
					} 
				}
			}
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			foreach (MenuButton mb in buttons) {
				mb.Update(gameTime);
				// Recomputed every frame after the button's update. A car stays enabled while it
				// is owned or affordable, and its price is hidden once owned, including cars
				// bought in earlier sessions.
				if (mb is CarButton) {
					((CarButton)mb).Enabled = PlayerState.GetInstance().TotalMoney >= ((CarButton)mb).Price||PlayerState.GetInstance().OwnsCar(((CarButton)mb).Car);
					if (PlayerState.GetInstance().OwnsCar(((CarButton)mb).Car)) ((CarButton)mb).HidePrice();
				}
			}
		}

		public override void Draw(GameTime gameTime) {
			ScreenManager.SpriteBatch.Begin();
			foreach (MenuButton mb in buttons) {
				mb.Draw();
				// The check mark marks the car currently driven.
				if ((mb is CarButton) && PlayerState.GetInstance().CurrentCar==((CarButton)mb).Car)
					ScreenManager.SpriteBatch.Draw(checkTxt, mb.Position - offsetV, Color.White);
			}
			ScreenManager.SpriteBatch.DrawString(ScreenManager.Fonts.DetailsFont, " CASH: " + PlayerState.GetInstance().TotalMoney+"$", Vector2.Zero, Color.LightBlue, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
			ScreenManager.SpriteBatch.End();
		}

	}
}
