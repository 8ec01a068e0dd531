// Stand-in for the engine's frame loop: RunFrame() runs one frame as Unity does (Start, FixedUpdate once, Update, coroutines, LateUpdate,
// end-of-frame coroutines, pending Destroy). The host (Player) calls it about 30 times a second.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();

		public static void RunFrame()
		{
			Time.NextFrame();
			Input.NextFrame();
			UnitySendMessage.Deliver();
			MonoBehaviour[] behaviours = Behaviours.ToArray();
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				b.Message("Start");
			}
			// FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
			// frame to keep a fixed timestep.
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Message("FixedUpdate");
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Message("Update");
			}
			foreach (MonoBehaviour b in behaviours)
			{
				foreach (Coroutine c in b.coroutines.ToArray()) c.Resume(false);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Message("LateUpdate");
			}
			foreach (MonoBehaviour b in Behaviours.ToArray())
			{
				foreach (Coroutine c in b.coroutines.ToArray()) c.Resume(true);
			}
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		// Runs engine-called game code; an exception is logged and the frame goes on, as in Unity.
		internal static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static void DestroyLater(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Transform)) DestroyNow(c);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				GameObject.All.Remove(go);
				return;
			}
			Component component = obj as Component;
			if (component is Transform) return;
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null)
			{
				b.StopAllCoroutines();
				Behaviours.Remove(b);
				if (b.awoken)
				{
					if (b.enabled && b.gameObject.activeInHierarchy) b.Message("OnDisable");
					b.Message("OnDestroy");
				}
			}
			obj.destroyed = true;
			if (component == null) return;
			component.gameObject.components.Remove(component);
		}
	}
}
