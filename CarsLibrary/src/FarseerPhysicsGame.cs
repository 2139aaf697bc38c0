/*
 * Creates the game object, sets up graphics, and builds the screen stack. The constructor stores
 * itself in a static field that GetInstance returns, configures the graphics device, and adds a
 * ScreenManager component. Initialize builds the level, cars and promo screens, links them to
 * main-menu entries, and adds the background and menu screens to the manager. OnDeactivated
 * switches back to the menu and unloads any running level before the base handler runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using CarsLibrary.ScreenSystem;
using CarsLibrary.Levels;

namespace CarsLibrary
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public class FarseerPhysicsGame : Game
	{
		static FarseerPhysicsGame instance = null;
		GraphicsDeviceManager _graphics;

		const string menuTitle = "Northwind Games presents";
        public FarseerPhysicsGame()
        {
			// GetInstance returns the most recently constructed game, or null if none has been
			// constructed yet.
			instance = this;
            _graphics = new GraphicsDeviceManager(this);
            
            _graphics.PreferMultiSampling = true;
            PlatformSettings.ConfigureResolution(this);
            Content.RootDirectory = "Content";
            // The manager is registered as a component here, so the base Initialize call already
            // reaches it.
            ScreenManager = new ScreenManager(this);
            Components.Add(ScreenManager);
        }

		public GraphicsDeviceManager Graphics
		{
			get
			{
				return _graphics;
			}
		}
		public static FarseerPhysicsGame GetInstance()
		{
			return instance;
		}

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void  Initialize()
        {
            // Screens are created and added only after all components, the ScreenManager included,
            // have been initialized.
            base.Initialize();
            LevelsScreen levelsScreen = new LevelsScreen();
			MoreScreen promoApps = new MoreScreen();
			promoApps.SetMarketReference(new MarketRef());
			CarsScreen carsScreen = new CarsScreen();
            MenuScreen mainMenu = new MenuScreen(menuTitle);

            // Create our menu entries.
            mainMenu.AddMenuItem("play_btn", EntryType.Screen, levelsScreen);
			mainMenu.AddMenuItem("cars_btn", EntryType.Screen, carsScreen); 
			mainMenu.AddMenuItem("btnMore", EntryType.Screen, promoApps);

			// The exit entry has no target screen, so it is given null.
			mainMenu.AddMenuItem("exit_btn", EntryType.ExitItem, null);
			BackgroundScreen backgroundScreen = new BackgroundScreen();

            ScreenManager.AddScreen(backgroundScreen);
            ScreenManager.AddScreen(mainMenu);
        }

        protected override void OnDeactivated (object sender, EventArgs args)
        {
            // Any exception from switching menus or unloading is swallowed, so base.OnDeactivated
            // is always reached.
            try {
                ScreenManager.SetMenu ();
                if (Level.GetCurrentLevel () != null) {
                    Level.GetCurrentLevel ().Unload ();
                }
            } catch {
            }
            base.OnDeactivated (sender, args);
        }

		public ScreenManager ScreenManager {
			get;
			set;
		}
    }
}
