// Stand-in for UnityEngine.SerializeFieldAttribute: an editor hint, without effect here.
using System;

namespace UnityEngine
{
	public sealed class SerializeFieldAttribute : Attribute
	{
	}
}
