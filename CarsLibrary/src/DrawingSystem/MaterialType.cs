/*
 * Five surface material kinds, starting from Blank, for the drawing system.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.DrawingSystem
{
	public enum MaterialType
	{
		Blank,
		Dots,
		Squares,
		Waves,
        Pavement,
	};
}
