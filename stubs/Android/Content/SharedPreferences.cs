// Stand-in for Xamarin.Android's Android.Content.ISharedPreferences and its editor: int and string values in an XML file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
	/// <summary>
	/// Saved key/value pairs of the app.
	/// </summary>
	public interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit();
		int GetInt(string key, int defValue);
		string GetString(string key, string defValue);
	}

	/// <summary>
	/// Stages changes; Commit writes them.
	/// </summary>
	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutString(string key, string value);
		bool Commit();
	}

	/// <summary>
	/// Reads the file once when made, in Android's layout: &lt;map&gt; with &lt;int name="" value=""/&gt;
	/// and &lt;string name=""&gt;text&lt;/string&gt; children.
	/// </summary>
	internal sealed class SharedPreferences : ISharedPreferences
	{
		private readonly string _path;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public SharedPreferences(string path)
		{
			_path = path;
			if (File.Exists(path))
			{
				foreach (XElement e in XDocument.Load(path).Root.Elements())
				{
					_values[(string)e.Attribute("name")] = e.Name == "int" ? (int)e.Attribute("value") : e.Value;
				}
			}
		}

		public ISharedPreferencesEditor Edit()
		{
			return new Editor(this);
		}

		public int GetInt(string key, int defValue)
		{
			return _values.TryGetValue(key, out object v) ? (int)v : defValue;
		}

		public string GetString(string key, string defValue)
		{
			return _values.TryGetValue(key, out object v) ? (string)v : defValue;
		}

		private sealed class Editor : ISharedPreferencesEditor
		{
			private readonly SharedPreferences _prefs;
			private readonly Dictionary<string, object> _staged = new Dictionary<string, object>();

			public Editor(SharedPreferences prefs)
			{
				_prefs = prefs;
			}

			public ISharedPreferencesEditor PutInt(string key, int value)
			{
				_staged[key] = value;
				return this;
			}

			/// <summary>
			/// A null value removes the key, as on Android.
			/// </summary>
			public ISharedPreferencesEditor PutString(string key, string value)
			{
				_staged[key] = value;
				return this;
			}

			public bool Commit()
			{
				foreach (KeyValuePair<string, object> kv in _staged)
				{
					if (kv.Value == null) _prefs._values.Remove(kv.Key);
					else _prefs._values[kv.Key] = kv.Value;
				}
				_staged.Clear();
				Directory.CreateDirectory(Path.GetDirectoryName(_prefs._path));
				new XElement("map", _prefs._values.Select(kv => kv.Value is int
					? new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", kv.Value))
					: new XElement("string", new XAttribute("name", kv.Key), kv.Value))).Save(_prefs._path);
				return true;
			}
		}
	}
}
