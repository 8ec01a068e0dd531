// Stand-in for UnityEngine.HideInInspectorAttribute: an editor hint, without effect here.
using System;

namespace UnityEngine
{
	public sealed class HideInInspectorAttribute : Attribute
	{
	}
}
