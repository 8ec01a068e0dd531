// Stand-in for UnityEngine.Resources: assets under <AppContext.BaseDirectory>/Resources/. A "*.prefab" placeholder file is plain
// text naming one component class per line ("Child/Component" for a component on a child object of that name); loading it
// gives a prefab (a GameObject outside the scene) carrying those components. A TextAsset is the file's content. Art (textures,
// audio, fonts, animation clips...) is a blank placeholder whether or not a file exists; a component type (for example an
// atlas) is a blank prefab carrying that component. An untyped Load gives the file's main asset by its extension, or null
// when there is no file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object asset;
			if (!loaded.TryGetValue(key, out asset) || asset == null)
			{
				string file = FindFile(Folder, path);
				Type type = systemTypeInstance;
				if (type == typeof(Object))
				{
					if (file == null) return null;
					type = TypeOfFile(file);
				}
				asset = Asset(Path.GetFileName(path), file == null ? null : File.ReadAllBytes(file), file != null && file.EndsWith(".prefab"), type);
				loaded[key] = asset;
			}
			return asset;
		}

		// The main asset type of an untyped load, by the file's extension.
		static Type TypeOfFile(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab": return typeof(GameObject);
				case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
				case ".mp3": case ".ogg": case ".wav": return typeof(AudioClip);
				case ".ttf": case ".otf": return typeof(Font);
				default: return typeof(TextAsset);
			}
		}

		internal static string FindFile(string folder, string path)
		{
			string full = Path.Combine(folder, path);
			if (File.Exists(full)) return full;
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f.EndsWith(".prefab") ? 0 : 1).FirstOrDefault();
		}

		// The asset named name, of the given type, from a file's bytes (null when there is no file).
		internal static Object Asset(string name, byte[] bytes, bool prefab, Type type)
		{
			Object asset = null;
			if (type == typeof(TextAsset))
			{
				return bytes == null ? null : new TextAsset(name, bytes);
			}
			if (prefab || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				if (prefab)
				{
					foreach (string line in System.Text.Encoding.UTF8.GetString(bytes).Split('\n'))
					{
						// "Child/Grandchild/Component" puts the component on a child object of that name.
						string[] path = line.Trim().Split('/');
						Transform target = go.transform;
						for (int i = 0; i < path.Length - 1; i++)
						{
							Transform child = target.Find(path[i]);
							if (child == null)
							{
								child = new GameObject(path[i], true).transform;
								child.SetParent(target, false);
							}
							target = child;
						}
						Type componentType = FindType(path[path.Length - 1]);
						if (componentType != null) target.gameObject.AddComponent(componentType);
					}
				}
				if (!typeof(Component).IsAssignableFrom(type)) return type.IsInstanceOfType(go) ? go : null;
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (type.IsAssignableFrom(typeof(Texture2D)))
			{
				Texture2D texture = new Texture2D(2, 2);
				if (bytes != null) texture.LoadImage(bytes);
				asset = texture;
			}
			else if (typeof(Object).IsAssignableFrom(type) && type != typeof(Object)) asset = (Object)Activator.CreateInstance(type, true);
			if (asset != null) asset.name = name;
			return asset;
		}

		internal static Type FindType(string name)
		{
			if (name.Length == 0) return null;
			Type type;
			if (types.TryGetValue(name, out type)) return type;
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(name) ?? assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (type != null) break;
			}
			if (type == null) Debug.LogWarning("Resources: no component class " + name);
			types[name] = type;
			return type;
		}
	}
}
