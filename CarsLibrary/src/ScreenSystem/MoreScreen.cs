/*
 * Builds a menu screen with two image buttons and an exit button, and turns mouse, Tab and Enter
 * input into focus changes and actions. LoadContent fills the button list. Update and Draw pass
 * each frame to every button. HandleInput moves the hover state before ProcessClick acts on the
 * hovered button. _selectedEntry is the shared index of the focused button and is kept in step
 * with the buttons' Hover flags. The two non-exit buttons call the market reference given to
 * SetMarketReference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Factories;

namespace CarsLibrary.ScreenSystem
{
    class MoreScreen : PhysicsGameScreen
    {
        /// <summary>
        /// Order matters because ProcessClick maps list positions to actions: the first entry opens
        /// one app and any later non-exit entry opens the other.
        /// </summary>
        protected List<MenuButton> buttons = new List<MenuButton>();
        /// <summary>
        /// Index into buttons of the focused entry. It is not reset when the list is rebuilt, so it
        /// must stay below the new count.
        /// </summary>
        protected int _selectedEntry;
        // "exit button" will be always at the last position in the list
        protected MenuButton exitBtn;

        private const int step = 40;
        private IMarketReference mr;



        public MoreScreen()
            : base()
        {
        }

        /// <summary>
        /// Until this is called, the two app buttons only play the button sound.
        /// </summary>
        public void SetMarketReference(IMarketReference m)
        {
            mr = m;
        }

        public virtual string GetTitle()
        {
            return "Levels";
        }

        public override void LoadContent()
        {
            base.LoadContent();
            CreateButtons();
        }

        protected virtual void CreateButtons()
        {
            // Clearing first keeps repeated loads from stacking duplicate buttons.
            buttons.Clear();
            int yValue = 110;
            Texture2D buttonTexture = ScreenManager.Content.Load<Texture2D>("Samples/Buttons/kf");
            // For an 800-pixel-wide viewport, integer division gives (800 - 333) / 2 = 233, plus
            // 150 gives x = 383. The second button sits 210 pixels below the first, at y = 320.
            int xValue = (ScreenManager.GraphicsDevice.Viewport.Width - 333) / 2 + 150;
            buttons.Add(new MenuButton(buttonTexture, null, false, new Vector2(xValue, yValue), this));

            buttons.Add(new MenuButton(ScreenManager.Content.Load<Texture2D>("Samples/Buttons/sub"), null, false, new Vector2(xValue, yValue + 210), this));

            AddExitBtn();

            // Runs after the exit button is added, so an index that points at the exit entry is
            // still valid.
            buttons[_selectedEntry].Hover = true;
        }

        protected void AddExitBtn()
        {
            // The y value is the viewport height minus half the exit texture's height, at x = 105.
            exitBtn = new MenuButton(
                ScreenManager.Content.Load<Texture2D>("Samples/Buttons/exit"),
                false,
                new Vector2(105, ScreenManager.GraphicsDevice.Viewport.Height - ScreenManager.Content.Load<Texture2D>("Samples/Buttons/exit").Height / 2),
                this);

            exitBtn.SetBaseScale(0.7f);
            exitBtn.Enabled = true;
            buttons.Add(exitBtn);
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            foreach (MenuButton btn in buttons)
            {
                btn.Update(gameTime);
            }
        }

        /// <summary>
        /// Tab cycles forward and wraps around: with three buttons, focus goes 0, 1, 2, 0.
        /// </summary>
        private void ChangeFocus()
        {
            buttons[_selectedEntry].Hover = false;
            _selectedEntry++;
            if (_selectedEntry >= buttons.Count)
                _selectedEntry = 0;
            buttons[_selectedEntry].Hover = true;
        }

        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            base.HandleInput(input, gameTime);

            if (input.IsCursorValid)
            {
                // Move to the next menu entry?
                if (input.IsNewKeyPress(Keys.Tab))
                {
                    ChangeFocus();
                    // Returning here skips ProcessClick, so an Enter pressed in the same frame as
                    // Tab is ignored.
                    return;
                }
                else
                {

                    // ind tracks the loop position so that _selectedEntry matches the button under
                    // the cursor. The previous entry is unhovered first so only one button stays
                    // highlighted.
                    int ind = 0;
                    foreach (MenuButton btn in buttons)
                    {
                        if (btn.Collide(input.Cursor))
                        {
                            buttons[_selectedEntry].Hover = false;
                            _selectedEntry = ind;
                            btn.Hover = true;
                        }
                        ind++;
                    }
                }
            }
            else
            {
                // Clears every Hover flag but keeps _selectedEntry, so a later Tab resumes from
                // the old index. With nothing hovered, ProcessClick finds no target.
                RemoveFocus();
            }

            ProcessClick(input);
        }

        protected virtual void ProcessClick(InputHelper input)
        {
            // Check for mouse-click
            if (input.IsNewMouseButtonPress(MouseButtons.LeftButton) ||
                input.IsNewKeyPress(Keys.Enter))
            {
                // Counting starts at 1. After the exit check, ind 1 opens the first app and any
                // other value opens the second.
                int ind = 1; // first button - kung fu, second - submarine
                foreach (MenuButton btn in buttons)
                {
                    // A click counts only on the focused button itself, Enter wherever the cursor is.
                    if (btn.Hover && (input.IsNewKeyPress(Keys.Enter) || btn.Collide(input.Cursor)))
                    {
                        // exit button handled here
                        if (btn == exitBtn)
                        {
                            // The exit button closes this screen without playing the button sound
                            // that the other entries play.
                            ScreenManager.RemoveScreen(this);
                        }
                        else
                        {
                            Sound.PlayButton();
                            if (ind == 1)
                            {
                                OpenKungFu();
                                return;
                            }
                            OpenSubmarine();
                            return;
                        }
                    }
                    ind++;
                }
            }
        }

        private void RemoveFocus()
        {
            foreach (MenuButton btn in buttons)
            {
                btn.Hover = false;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();
            foreach (MenuButton btn in buttons)
            {
                // Every button is re-enabled each frame before it is drawn.
                btn.Enabled = true;
                btn.Draw();
            }
            ScreenManager.SpriteBatch.End();
        }

        private void OpenKungFu()
        {
            // With no market reference set, the click has no effect beyond the sound already
            // played.
            if (mr != null)
            {
                mr.OpenApp1();
            }
        }

        private void OpenSubmarine()
        {
            if (mr != null)
            {
                mr.OpenApp2();
            }
        }
    }



}
