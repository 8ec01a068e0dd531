// Stand-in for UnityEngine.MonoBehaviour: Awake (when added to an active object or first activated), OnEnable/OnDisable,
// Start before the first Update, FixedUpdate, Update and LateUpdate each frame, OnDestroy; found by reflection, private ones too, as
// Unity does. Coroutines are stepped by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal bool awoken;
		internal bool started;

		internal void ActiveChanged(bool nowActive)
		{
			if (nowActive)
			{
				if (!awoken)
				{
					awoken = true;
					Message("Awake");
				}
				if (enabled && !destroyed && gameObject.activeInHierarchy) Message("OnEnable");
			}
			else
			{
				if (enabled) Message("OnDisable");
				StopAllCoroutines();
			}
		}

		internal void EnabledChanged(bool nowEnabled)
		{
			Message(nowEnabled ? "OnEnable" : "OnDisable");
		}

		internal void Message(string methodName)
		{
			MethodInfo method = Find(GetType(), methodName);
			if (method == null) return;
			PlayerLoop.Call(() =>
			{
				object result = method.Invoke(this, null);
				if (result is IEnumerator) StartCoroutine((IEnumerator)result);
			});
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string methodName)
		{
			string key = type.FullName + ":" + methodName;
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
			{
				method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methods[key] = method;
			return method;
		}

		/// <summary>
		/// Starts even on an inactive object here; Unity refuses and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.routine == routine) c.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) c.Stop();
		}
	}
}
