/*
 * Pairs a texture with the origin point it is drawn around, and the one-argument constructor
 * places that origin at the texture's centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.DrawingSystem
{
	public struct Sprite
	{
		public Vector2 Origin;
		public Texture2D Texture;
		
		public Sprite (Texture2D texture, Vector2 origin)
		{
			Texture = texture;
			Origin = origin;
		}
		
		public Sprite (Texture2D texture)
		{
			Texture = texture;
			// For example, a 64×32 texture gets an origin of (32, 16).
			Origin = new Vector2 (texture.Width / 2f, texture.Height / 2f);
		}
		
	}
}
