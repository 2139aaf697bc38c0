using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// The game's two fonts: the large menu font and the small details font.
	/// </summary>
	public class SpriteFonts
	{
		public SpriteFonts(ContentManager content)
		{
			MenuSpriteFont = content.Load<SpriteFont>("Fonts/menuFont");
			DetailsFont = content.Load<SpriteFont>("Fonts/detailsFont");
		}

		public SpriteFont MenuSpriteFont { get; private set; }

		public SpriteFont DetailsFont { get; private set; }
	}
}
