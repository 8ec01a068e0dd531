// Stand-in for UnityEngine.AddComponentMenu: an editor hint, without effect here.
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
