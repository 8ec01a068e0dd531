// Stand-in for UnityEngine.GameObject: a named node with a Transform and components, active or not. Scene objects are kept
// in creation order (RootObjects() lists those without parent, for the Player); a prefab loaded by Resources is an asset
// object outside the scene whose components never run until it is instantiated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool _activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tag = "Untagged";
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			transform = t;
			if (!asset) All.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public string tag { get; set; }

		public int layer { get; set; }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return !isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			if (activeInHierarchy != before) PropagateActive(!before);
		}

		// Runs Awake/OnEnable or OnDisable on the behaviours whose activeInHierarchy just changed.
		internal void PropagateActive(bool nowActive)
		{
			if (!_activeSelf || isAsset) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed) b.ActiveChanged(nowActive);
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.PropagateActive(nowActive);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in All)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == path[i];
				}
				if (match && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		public static GameObject[] RootObjects()
		{
			return All.Where(go => !go.destroyed && go.transform.parent == null).ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !isAsset)
			{
				PlayerLoop.Behaviours.Add(b);
				if (activeInHierarchy) b.ActiveChanged(true);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) child.gameObject.CollectInChildren(found, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// A method name no component defines is skipped silently here; Unity's default
		/// RequireReceiver option logs an error instead.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				for (Type type = c.GetType(); type != null; type = type.BaseType)
				{
					MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
					if (method == null) continue;
					PlayerLoop.Call(() => method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { value }));
					break;
				}
			}
		}

		// Instantiate: the same hierarchy with fresh components of the same types, in the scene.
		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.layer = layer;
			copy._activeSelf = parent != null && _activeSelf;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				// Only the component type is carried over, so every field starts at its default;
				// Unity's Instantiate copies the original's serialized field values.
				if (!(c is Transform) && !c.destroyed) copy.AddComponent(c.GetType());
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
			if (parent == null) copy.SetActive(_activeSelf);
			return copy;
		}
	}
}
