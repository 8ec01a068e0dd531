using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	/// <summary>
	/// What external scenes share with the site: the "$VAR" variables, the scenes a move_scene may
	/// name and the methods a method process may name, both registered by the site.
	/// </summary>
	public static class VFExternalVariableManager
	{
		private static readonly VFJsonDictionary _Variables = new VFJsonDictionary();

		public static VFJsonDictionary Variables
		{
			get { return _Variables; }
		}

		public static readonly IDictionary<string, Func<IVFScene>> Scenes = new Dictionary<string, Func<IVFScene>>();

		public static readonly IDictionary<string, Action> Methods = new Dictionary<string, Action>();

		public static void MoveScene(string sceneName)
		{
			Scenes[sceneName]().Move();
		}

		public static void ExecuteMethod(string methodKey)
		{
			Methods[methodKey]();
		}
	}
}
