using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CarsLibrary.ScreenSystem
{
	/// <summary>
	/// The main menu: a title and a column of buttons, one per menu item, each opening its screen;
	/// the exit item ends the game. Tab or the mouse moves the focus, Enter opens the focused item
	/// and a click the item under the cursor.
	/// </summary>
	public class MenuScreen : GameScreen
	{
		private const float Spacing = 10f;

		private readonly string _menuTitle;
		private readonly List<string> _names = new List<string>();
		private readonly List<EntryType> _types = new List<EntryType>();
		private readonly List<GameScreen> _targets = new List<GameScreen>();
		private readonly List<MenuButton> _buttons = new List<MenuButton>();
		private int _selectedEntry;
		private Vector2 _titlePosition;
		private Vector2 _lastCursor;

		public MenuScreen(string menuTitle)
		{
			_menuTitle = menuTitle;
			TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

		/// <summary>
		/// Adds an item shown by the texture Samples/Buttons/name; an exit item takes no screen.
		/// </summary>
		public void AddMenuItem(string name, EntryType type, GameScreen screen)
		{
			_names.Add(name);
			_types.Add(type);
			_targets.Add(screen);
		}

		/// <summary>
		/// Centres the title at the top and the buttons in a column below it, shrunk if needed so
		/// the column fits in the window.
		/// </summary>
		public override void LoadContent()
		{
			Viewport vp = ScreenManager.GraphicsDevice.Viewport;
			Vector2 titleSize = ScreenManager.Fonts.MenuSpriteFont.MeasureString(_menuTitle);
			_titlePosition = new Vector2((vp.Width - titleSize.X) / 2f, Spacing);

			List<Texture2D> textures = new List<Texture2D>();
			float columnHeight = 0f;
			foreach (string name in _names)
			{
				Texture2D texture = ScreenManager.Content.Load<Texture2D>("Samples/Buttons/" + name);
				textures.Add(texture);
				columnHeight += texture.Height + Spacing;
			}
			float top = _titlePosition.Y + titleSize.Y + Spacing;
			float scale = Math.Min(1f, (vp.Height - top) / columnHeight);

			_buttons.Clear();
			float y = top;
			foreach (Texture2D texture in textures)
			{
				float height = texture.Height * scale;
				MenuButton button = new MenuButton(texture, false, new Vector2(vp.Width / 2f, y + height / 2f), this);
				button.SetBaseScale(scale);
				_buttons.Add(button);
				y += height + Spacing * scale;
			}
			_selectedEntry = 0;
			SetFocus(0);
		}

		private void SetFocus(int entry)
		{
			_selectedEntry = entry;
			for (int i = 0; i < _buttons.Count; i++)
			{
				_buttons[i].Hover = i == entry;
			}
		}

		public override void HandleInput(InputHelper input, GameTime gameTime)
		{
			if (input.IsNewKeyPress(Keys.Tab))
			{
				SetFocus((_selectedEntry + 1) % _buttons.Count);
			}
			// The cursor takes the focus when it moves onto a button, so a resting mouse does not
			// undo Tab.
			bool click = input.IsNewMouseButtonPress(MouseButtons.LeftButton);
			if (input.IsCursorValid && (click || input.Cursor != _lastCursor))
			{
				for (int i = 0; i < _buttons.Count; i++)
				{
					if (_buttons[i].Collide(input.Cursor))
					{
						SetFocus(i);
						if (click)
						{
							OpenEntry(i);
							return;
						}
					}
				}
			}
			_lastCursor = input.Cursor;
			if (input.IsNewKeyPress(Keys.Enter))
			{
				OpenEntry(_selectedEntry);
			}
		}

		private void OpenEntry(int entry)
		{
			if (_types[entry] == EntryType.ExitItem)
			{
				ScreenManager.Game.Exit();
			}
			else if (_targets[entry] != null)
			{
				ScreenManager.AddScreen(_targets[entry]);
			}
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			foreach (MenuButton button in _buttons)
			{
				button.Update(gameTime);
			}
		}

		public override void Draw(GameTime gameTime)
		{
			SpriteBatch sb = ScreenManager.SpriteBatch;
			sb.Begin();
			sb.DrawString(ScreenManager.Fonts.MenuSpriteFont, _menuTitle, _titlePosition, Color.White * TransitionAlpha);
			foreach (MenuButton button in _buttons)
			{
				button.Draw();
			}
			sb.End();
		}
	}
}
