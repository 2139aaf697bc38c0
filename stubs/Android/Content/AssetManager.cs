// Stand-in for Xamarin.Android's Android.Content.Res.AssetManager: the app's assets are the output's Assets folder.
using System;
using System.IO;

namespace Android.Content.Res
{
	/// <summary>
	/// Opens files under AppContext.BaseDirectory/Assets by their '/'-separated asset name.
	/// </summary>
	public class AssetManager
	{
		/// <summary>
		/// Throws FileNotFoundException for a missing asset, as Android does.
		/// </summary>
		public Stream Open(string fileName)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
			if (!File.Exists(path)) throw new FileNotFoundException("No asset " + fileName, path);
			return File.OpenRead(path);
		}
	}
}
