// Stand-in for the Unity engine: Resources, answering Load with the assets registered under each path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Our own (not Unity API): what Load(path) returns, e.g. a prefab from Engine.NewPrefab.
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { Object a; return assets.TryGetValue(path, out a) && a != null ? a : null; }
	}
}
