/*
 * Android entry activity that starts the game: it hands the app's asset manager to FileLevel,
 * builds a FarseerPhysicsGame, shows that game's view as the screen content and runs it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;
using CarsLibrary.Levels;

namespace CarsLib
{
    [Activity(Label = "MonoGame", MainLauncher = true,
        Icon = "@drawable/icon", AlwaysRetainTaskState = true,
        LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
        ScreenOrientation = ScreenOrientation.SensorLandscape,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity
    {

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // FileLevel gets the asset manager before the game object exists or runs.
            FileLevel.SetAssetManager(Assets);
            CarsLibrary.FarseerPhysicsGame game = new CarsLibrary.FarseerPhysicsGame();
            // The view is looked up by type in the game's service container and cast, and it must
            // be the content view before Run.
            SetContentView((View)game.Services.GetService(typeof(View)));
            game.Run();
        }
    }
}
