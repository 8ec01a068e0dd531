// Stand-in for UnityEngine.ExecuteInEditModeAttribute: an editor hint, without effect here.
using System;

namespace UnityEngine
{
	public sealed class ExecuteInEditModeAttribute : Attribute
	{
	}
}
