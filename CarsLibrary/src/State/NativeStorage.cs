/*
 * Saves and restores PlayerState in Android shared preferences. Save and Load do nothing until
 * SetSharedPreferences has been called. Lists are stored as strings through PersistStorage, and
 * Load turns them back into lists.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.Xml.Serialization;

using System.Text;
using Android.Content;
using Android.App;
using CarsLibrary.Cars;

namespace CarsLibrary.State
{
	public sealed class NativeStorage
	{
		static ISharedPreferences prefs = null;

		public NativeStorage ()
		{

		}

		public static void SetSharedPreferences(ISharedPreferences p)
		{
			prefs = p;
		}
		
		
		public static void Save (PlayerState ps)
		{
			if (prefs != null)
			{
				ISharedPreferencesEditor editor = prefs.Edit();
				editor.PutInt("level", ps.LastUnlockedLevel);
				
				editor.PutString("cars", PersistStorage.ListToString<CarType>(ps.PurchasedCars));
				editor.PutInt("car", (int)ps.CurrentCar);
				editor.PutString("money", PersistStorage.ListToString<int>(ps.Money));
				editor.PutString("time", PersistStorage.ListToString<int>(ps.Times));
				// Commit writes all the puts above together.
				editor.Commit();
			}
		}

		public static void Load (PlayerState ps)
		{
			if (prefs != null) {
				// The level defaults to 1 when it has never been saved.
				ps.SetUnlockedLevel(prefs.GetInt("level", 1));
				// The rest is restored only when a "cars" entry exists; otherwise ps keeps its
				// current cars, money and times.
				if (prefs.GetString("cars", null) != null)
				{
				ps.PurchasedCars = PersistStorage.StringToCarList(prefs.GetString("cars", string.Empty));
				ps.CurrentCar = (CarType)prefs.GetInt("car", 0);
				ps.Money = PersistStorage.StringToList(prefs.GetString("money", string.Empty));
				ps.Times = PersistStorage.StringToList(prefs.GetString("time", string.Empty));
				}				
				
			}
		}
	}
}
