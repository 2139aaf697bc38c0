// Stand-in for Xamarin.Android's Android.Media.SoundPool: there is no audio here, so each play is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace Android.Media
{
	/// <summary>
	/// The audio stream samples play on.
	/// </summary>
	public enum Stream
	{
		Music = 3
	}

	/// <summary>
	/// Loaded samples by id; Play prints the sample's raw resource name.
	/// </summary>
	public class SoundPool
	{
		private readonly Dictionary<int, string> _samples = new Dictionary<int, string>();
		private int _lastStream;

		public SoundPool(int maxStreams, Stream streamType, int quality)
		{
		}

		/// <summary>
		/// Returns a new sample id. The name is looked up in the loaded assemblies' Resource.Raw
		/// classes (namespace = assembly name, as Xamarin generates them).
		/// </summary>
		public int Load(Context context, int resId, int priority)
		{
			FieldInfo field = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(a.GetName().Name + ".Resource+Raw"))
				.Where(t => t != null)
				.SelectMany(t => t.GetFields())
				.FirstOrDefault(f => f.IsLiteral && f.GetRawConstantValue() is int id && id == resId);
			int sampleId = _samples.Count + 1;
			_samples[sampleId] = field != null ? field.Name : "resource " + resId;
			return sampleId;
		}

		/// <summary>
		/// Returns the stream id, or 0 when the sample is not loaded (as after Release).
		/// </summary>
		public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
		{
			if (!_samples.TryGetValue(soundID, out string name)) return 0;
			Console.WriteLine("SoundPool: play " + name);
			return ++_lastStream;
		}

		/// <summary>
		/// Frees every sample.
		/// </summary>
		public void Release()
		{
			_samples.Clear();
			Console.WriteLine("SoundPool: release");
		}
	}
}
