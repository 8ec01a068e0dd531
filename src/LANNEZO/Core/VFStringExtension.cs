using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// VFStringUtil's readers as extension methods, as the framework's own code calls them.
	/// </summary>
	public static class VFStringExtension
	{
		public static Color HexToColor(this string hex, Color defaultColor)
		{
			return VFStringUtil.HexToColor(hex, defaultColor);
		}

		public static string ToBinaryString(this bool value)
		{
			return VFStringUtil.ToBinaryString(value);
		}
	}
}
