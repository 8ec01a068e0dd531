using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A component that lives on its own GameObject, one instance per class, made on first use.
	/// ReCreatePermanent replaces the instance with a fresh one.
	/// </summary>
	public abstract class AbstractVFPermanent : MonoBehaviour
	{
		private static readonly Dictionary<Type, AbstractVFPermanent> Instances = new Dictionary<Type, AbstractVFPermanent>();

		protected static T GetInstance<T>() where T : AbstractVFPermanent
		{
			AbstractVFPermanent instance;
			if (!Instances.TryGetValue(typeof(T), out instance) || instance == null) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
				Instances[typeof(T)] = instance;
			}
			return (T)instance;
		}

		protected static void ReCreatePermanent<T>() where T : AbstractVFPermanent
		{
			AbstractVFPermanent instance;
			if (Instances.TryGetValue(typeof(T), out instance) && instance != null) {
				Destroy(instance.gameObject);
			}
			Instances.Remove(typeof(T));
			GetInstance<T>();
		}
	}
}
