/*
 * Static helpers for player-state storage. Save and Load pass the PlayerState to NativeStorage,
 * and the list helpers turn lists into comma-separated integer text and back.
 */
using System;
using System.Collections.Generic;
using CarsLibrary.Cars;

namespace CarsLibrary.State
{
    class PersistStorage
    {
        public PersistStorage()
        {
        }

        public static void Save(PlayerState ps)
        {
            NativeStorage.Save(ps);

        }

        public static string ListToString<T>(List<T> list)
        {
            string result = string.Empty;
            foreach (T item in list)
            {
                // Each item goes through Convert.ToInt32, so T must be convertible, such as int or
                // an enum like CarType. The list [3, 0, 7] gives "3,0,7", and an empty list gives
                // an empty string.
                result += Convert.ToInt32(item) + ",";

            }
            if (result.EndsWith(","))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        public static List<int> StringToList(string s)
        {
            if (s.EndsWith(","))
            {
                s = s.Substring(0, s.Length - 1);
            }

            // RemoveEmptyEntries drops empty pieces, so "" gives an empty list and "1,,2" gives
            // [1, 2]. A piece that is not a number makes Convert.ToInt32 throw.
            string[] data = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            List<int> result = new List<int>();
            foreach (string item in data)
            {
                result.Add(Convert.ToInt32(item));
            }
            return result;
        }

        public static List<CarType> StringToCarList(string s)
        {
            if (s.EndsWith(","))
            {
                s = s.Substring(0, s.Length - 1);
            }

            string[] data = s.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            List<CarType> result = new List<CarType>();
            foreach (string item in data)
            {
                // The cast does not check that the number is a defined CarType value.
                result.Add((CarType)Convert.ToInt32(item));
            }
            return result;
        }

        public static void Load(PlayerState ps)
        {
            NativeStorage.Load(ps);
        }
    }
}
