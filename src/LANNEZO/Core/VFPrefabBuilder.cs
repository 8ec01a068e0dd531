using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LANNEZO.Core
{
	/// <summary>
	/// A copy of a prefab from the resources; the copy is the built object, so its components are
	/// on the object the callbacks get.
	/// </summary>
	public class VFPrefabBuilder : AbstractVFGameObjectBuilder
	{
		public VFPrefabBuilder(Action<GameObject> callback = null) : base(callback)
		{
		}

		public IVFResource Prefab { get; set; }

		protected override GameObject CreateGameObject()
		{
			var prefab = Resources.Load(Prefab.Path);
			if (prefab == null) {
				throw new VFResourceNotFoundException(Prefab);
			}
			return (GameObject)Object.Instantiate(prefab);
		}
	}
}
