using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using CarsLibrary.Cars;

namespace CarsLibrary.ScreenSystem {
    /// <summary>
    /// This supports the creation of an individual button. 
    /// </summary>
    class CarButton : MenuButton {

		private BaseCar car;                // button is represented through a static car model
		private static Vector2 offset = new Vector2(70, 40);

		/// <summary>
		/// A price of zero or less leaves Price at 0 and Text null, so no price label is ever drawn
		/// for that car.
		/// </summary>
		public CarButton(Texture2D sprite,int price,Vector2 position, GameScreen screen, CarType ct, bool showPrice):base(sprite,false,position,screen) {
			Car = ct;
			displayPrice = showPrice;
			if (price > 0) {
				Price = price;
				Text = price + "$";
			}
			// The car model is drawn up and to the left of the button position; a button at
			// (200,100) puts the car at (130,60).
			Vector2 p = position - offset;
			// The base constructor has already run, so _screen is set here. Truck and any type not
			// listed get a plain BaseCar model.
			switch (ct) {
				case CarType.Bus: car = new Bus(1, _screen.ScreenManager.Content, p); break;
				case CarType.Jeep: car = new Jeep(1, _screen.ScreenManager.Content, p); break;
				case CarType.Beetle: car = new Beetle(1, _screen.ScreenManager.Content, p); break;
				case CarType.Coupe: car = new Coupe(1, _screen.ScreenManager.Content, p); break;
				case CarType.Sport: car = new Sport(1, _screen.ScreenManager.Content, p); break;
				default: car = new BaseCar(1, _screen.ScreenManager.Content, p); break;
			}
		}

		private Color _color=Color.Yellow;
		public CarType Car {get; private set;}		//carType assigned to the button
		private bool displayPrice = true;
		public void HidePrice(){displayPrice=false;}
		public int Price { get; private set; }
		private string Text { get; set; }           // label of the button

		/// <summary>
		/// Disabled buttons skip the base update entirely.
		/// </summary>
		public override void Update(GameTime gameTime){
			if (Enabled) base.Update(gameTime);
		}

		public override void Draw() {
			base.Draw();
			_color = Color.DarkBlue;
			car.DrawStatic(_screen.ScreenManager.SpriteBatch);
			// display label over the button 20 offset x, 10 offset y on top of button 
			if (Text != null && displayPrice) {
				// The label starts at the sprite's top-left corner (position minus scaled origin)
				// plus txtOffset, at twice the button scale.
				_screen.ScreenManager.SpriteBatch.DrawString(_screen.ScreenManager.Fonts.DetailsFont, Text, Position-_baseOrigin*_scale + txtOffset, _color, 0f, Vector2.Zero, _scale*2f, SpriteEffects.None, 0f);
			}
		}

		private Vector2 txtOffset = new Vector2(20, 10);
	}
}
