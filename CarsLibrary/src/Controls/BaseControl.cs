/*
 * BaseControl is an on-screen button that also reacts to keys. HandleInput must run each frame: it
 * stores the InputHelper, tests the cursor against the button's rectangle, then calls
 * PerformAction while active and StopAction otherwise. Update eases a highlight value toward 1
 * while active and toward 0 otherwise. Draw uses that value to tint and enlarge the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using CarsLibrary.ScreenSystem;
using System;
using Microsoft.Xna.Framework.Content;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Input;

namespace CarsLibrary.Controls
{
	public abstract class BaseControl
	{
        protected Texture2D _texture;
		private float _selectionFade;
		protected float _scale;
        protected Vector2 secondPosition;
        protected Texture2D secondTexture;
        private InputHelper input;

        public bool hasFocus;

        public abstract string GetTextureName();

        public abstract bool IsPressed(InputHelper input);

        public abstract bool IsKeyPressed(InputHelper input);

		public abstract void PerformAction(GameTime gameTime);

        public BaseControl(World w, float scale, ContentManager content, Vector2 position)
        {
            _scale = 1f;
            Position = position;
            // GetTextureName is called from the constructor, before any subclass constructor body
            // runs, so overrides must return a fixed name.
            _texture = content.Load<Texture2D>("Samples/Buttons/" + GetTextureName());
            Visible = true;
        }

        public virtual void Update(GameTime gameTime)
        {
            if (Visible)
            {
                // The fade moves four units a second, so the highlight takes 0.25 s either way. At
                // 60 frames a second each step is about 0.067, or about 15 frames.
                float fadeStep = (float)gameTime.ElapsedGameTime.TotalSeconds * 4f;
                if (!IsActive())
                {
                    _selectionFade = Math.Max(_selectionFade - fadeStep, 0f);
                }
                else
                {
                    _selectionFade = Math.Min(_selectionFade + fadeStep, 1f);
                }
                _scale = 1f + 0.1f * _selectionFade;
            }
        }

        public Vector2 Position { get; set; }

        public void HandleInput(InputHelper inp, GameTime gameTime)
        {
            input = inp;
            if (Visible)
            {
                Collide(input.Cursor);
                // StopAction is called on every idle frame, not only when the control is released.
                if (IsActive() || hasFocus && IsKeyPressed(inp))
                {
                    PerformAction(gameTime);
                }
                else
                {
                    StopAction(gameTime);
                }
            }
        }

        protected virtual bool IsActive()
        {
            // Until HandleInput has stored an InputHelper this returns false, so Update calls
            // before the first input keep the highlight at 0.
            if(input != null)
            return IsKeyPressed(input) || (IsPressed(input) && Hover);
            return false;
        }

        public bool Visible { get; set; }

        public virtual void StopAction(GameTime gameTime)
        {
        }

        public bool Hover { get; set; }

        public virtual void Collide(Vector2 position)
        {
            // The hit area is the unscaled texture size at Position, even when Draw enlarges the
            // button by up to 10%.
            Rectangle rect = new Rectangle((int)Position.X, (int)Position.Y, _texture.Width, _texture.Height);
            SetHover(rect.Contains((int)position.X, (int)position.Y));
        }

        protected virtual void SetHover(bool v)
        {
            Hover = v;
        }

        public int Width
        {
            get { if(_texture != null) return _texture.Width; return 0; }
        }

        public int Height
        {
            get { if(_texture != null) return _texture.Height; return 0; }
        }

        public virtual void Draw(SpriteBatch sb)
        {
			if (Visible)
			{
				Color color = Color.Lerp(Color.White, new Color(255, 210, 0), _selectionFade);
				sb.Draw(_texture, Position, null, color, 0f, Vector2.Zero, _scale, SpriteEffects.None, 0f);
			}
        }
	}
}
