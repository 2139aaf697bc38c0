using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;

namespace CarsLibrary.DrawingSystem
{
	/// <summary>
	/// Makes textures from physics shapes. Each MaterialType has a pattern texture
	/// (Materials/blank, dots, squares, waves, pavement) that fills the shapes, repeated and tinted.
	/// </summary>
	public class AssetCreator
	{
		private readonly GraphicsDevice _device;
		private readonly Dictionary<MaterialType, Texture2D> _materials = new Dictionary<MaterialType, Texture2D>();

		private AssetCreator(GraphicsDevice device, ContentManager content)
		{
			_device = device;
			foreach (MaterialType type in Enum.GetValues<MaterialType>())
			{
				_materials[type] = content.Load<Texture2D>("Materials/" + type.ToString().ToLowerInvariant());
			}
		}

		public static AssetCreator Instance { get; private set; }

		public static void Initialize(GraphicsDevice device, ContentManager content)
		{
			Instance = new AssetCreator(device, content);
		}

		/// <summary>
		/// Draws a polygon or circle shape at its display size times scale into a texture just
		/// large enough for it, filled with the material's pattern multiplied by the colour, clear
		/// outside the shape. A shape centred on its body's origin (a rectangle, a circle) lines up
		/// with the texture's centre.
		/// </summary>
		public Texture2D TextureFromShape(Shape shape, MaterialType material, Color color, float scale)
		{
			PolygonShape polygon = shape as PolygonShape;
			List<Vector2> points = new List<Vector2>();
			float radius = 0f;
			if (polygon != null)
			{
				foreach (Vector2 v in polygon.Vertices)
				{
					points.Add(ConvertUnits.ToDisplayUnits(v) * scale);
				}
			}
			else
			{
				radius = ConvertUnits.ToDisplayUnits(((CircleShape)shape).Radius) * scale;
				points.Add(new Vector2(-radius));
				points.Add(new Vector2(radius));
			}

			Vector2 min = points[0];
			Vector2 max = points[0];
			foreach (Vector2 p in points)
			{
				min = Vector2.Min(min, p);
				max = Vector2.Max(max, p);
			}
			int width = Math.Max(1, (int)Math.Ceiling(max.X - min.X));
			int height = Math.Max(1, (int)Math.Ceiling(max.Y - min.Y));

			Texture2D pattern = _materials[material];
			Color[] patternData = new Color[pattern.Width * pattern.Height];
			pattern.GetData(patternData);

			Color[] data = new Color[width * height];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Vector2 p = new Vector2(min.X + x + 0.5f, min.Y + y + 0.5f);
					bool inside = polygon != null ? Contains(points, p) : p.Length() <= radius;
					if (inside)
					{
						Color c = patternData[x % pattern.Width + y % pattern.Height * pattern.Width];
						data[x + y * width] = new Color(c.ToVector4() * color.ToVector4());
					}
				}
			}
			Texture2D texture = new Texture2D(_device, width, height);
			texture.SetData(data);
			return texture;
		}

		/// <summary>
		/// Even-odd test of a point against a polygon outline.
		/// </summary>
		private static bool Contains(List<Vector2> polygon, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
			{
				Vector2 a = polygon[i];
				Vector2 b = polygon[j];
				if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
				{
					inside = !inside;
				}
			}
			return inside;
		}

		/// <summary>
		/// The body's position seen from the top-left corner of its fixtures' bounds (in the
		/// body's own frame), in display units: the origin that lines a texture of those bounds up
		/// with the body.
		/// </summary>
		public static Vector2 CalculateOrigin(Body body)
		{
			Vector2 min = new Vector2(float.MaxValue);
			foreach (Fixture fixture in body.FixtureList)
			{
				PolygonShape polygon = fixture.Shape as PolygonShape;
				if (polygon != null)
				{
					foreach (Vector2 v in polygon.Vertices)
					{
						min = Vector2.Min(min, v);
					}
				}
				else
				{
					min = Vector2.Min(min, new Vector2(-((CircleShape)fixture.Shape).Radius));
				}
			}
			return ConvertUnits.ToDisplayUnits(-min);
		}
	}
}
