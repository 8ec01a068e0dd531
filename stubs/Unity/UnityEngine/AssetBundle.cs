// Stand-in for UnityEngine.AssetBundle: a bundle file whose assets are blank placeholders, as Resources gives them. A bundle
// file holding placeholder prefab text (one component class per line) gives prefabs carrying those components; otherwise a
// "<name>.prefab" file under Resources/ is used when there is one.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly byte[] bytes;
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		AssetBundle(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path)) : null;
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			string key = name + "|" + type.FullName;
			Object asset;
			if (!loaded.TryGetValue(key, out asset) || asset == null)
			{
				bool prefab = IsPrefabText();
				byte[] data = prefab ? bytes : null;
				if (!prefab)
				{
					string file = Resources.FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), name + ".prefab");
					prefab = file != null;
					if (prefab) data = File.ReadAllBytes(file);
				}
				asset = Resources.Asset(name, data, prefab && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)), type);
				loaded[key] = asset;
			}
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}

		bool IsPrefabText()
		{
			if (bytes == null || bytes.Length == 0 || bytes.Length > 4096) return false;
			foreach (string line in System.Text.Encoding.UTF8.GetString(bytes).Split('\n'))
			{
				string n = line.Trim();
				if (n.Length > 0 && !System.Text.RegularExpressions.Regex.IsMatch(n, "^[A-Za-z_][A-Za-z0-9_./]*$")) return false;
			}
			return true;
		}
	}
}
