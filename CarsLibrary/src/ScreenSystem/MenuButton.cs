using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// A button drawn centred on its position: a texture, and an optional second texture (a frame)
	/// drawn over it. A hovered button grows a little and turns golden, a disabled one is drawn
	/// dimmed; both fade with the screen's transition. Draw expects the screen's sprite batch to be
	/// begun.
	/// </summary>
	public class MenuButton
	{
		protected GameScreen _screen;
		/// <summary>
		/// The texture's centre, the point drawn at Position.
		/// </summary>
		protected Vector2 _baseOrigin;
		/// <summary>
		/// The scale the button is drawn at: the base scale, enlarged while hovered.
		/// </summary>
		protected float _scale;

		private readonly Texture2D _sprite;
		private readonly Texture2D _frameSprite;
		private readonly SpriteEffects _effects;
		private float _baseScale = 1f;
		private float _hoverFade;

		public MenuButton(Texture2D sprite, Texture2D frameSprite, bool flip, Vector2 position, GameScreen screen)
		{
			_sprite = sprite;
			_frameSprite = frameSprite;
			_effects = flip ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
			_screen = screen;
			_baseOrigin = new Vector2(sprite.Width / 2f, sprite.Height / 2f);
			_scale = _baseScale;
			Position = position;
			Enabled = true;
		}

		public MenuButton(Texture2D sprite, bool flip, Vector2 position, GameScreen screen)
			: this(sprite, null, flip, position, screen)
		{
		}

		public Vector2 Position { get; private set; }

		public bool Enabled { get; set; }

		public bool Hover { get; set; }

		/// <summary>
		/// Width at the base scale, in pixels.
		/// </summary>
		public float Width
		{
			get { return _sprite.Width * _baseScale; }
		}

		/// <summary>
		/// Height at the base scale, in pixels.
		/// </summary>
		public float Height
		{
			get { return _sprite.Height * _baseScale; }
		}

		public void SetBaseScale(float scale)
		{
			_baseScale = scale;
			_scale = scale;
		}

		/// <summary>
		/// True when the point lies on the button's rectangle at the base scale.
		/// </summary>
		public bool Collide(Vector2 position)
		{
			return Math.Abs(position.X - Position.X) <= Width / 2f && Math.Abs(position.Y - Position.Y) <= Height / 2f;
		}

		/// <summary>
		/// Fades the highlight in while hovered and enabled (a quarter second to full), out
		/// otherwise; at full highlight the button is 10% larger.
		/// </summary>
		public virtual void Update(GameTime gameTime)
		{
			float step = (float)gameTime.ElapsedGameTime.TotalSeconds * 4f;
			_hoverFade = Hover && Enabled ? Math.Min(_hoverFade + step, 1f) : Math.Max(_hoverFade - step, 0f);
			_scale = _baseScale * (1f + 0.1f * _hoverFade);
		}

		public virtual void Draw()
		{
			Color color = Enabled ? Color.Lerp(Color.White, new Color(255, 210, 0), _hoverFade) : Color.DimGray;
			color *= _screen.TransitionAlpha;
			SpriteBatch sb = _screen.ScreenManager.SpriteBatch;
			sb.Draw(_sprite, Position, null, color, 0f, _baseOrigin, _scale, _effects, 0f);
			if (_frameSprite != null)
			{
				sb.Draw(_frameSprite, Position, null, color, 0f, new Vector2(_frameSprite.Width / 2f, _frameSprite.Height / 2f), _scale, _effects, 0f);
			}
		}
	}
}
