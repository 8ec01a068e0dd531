using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// A list of strings.
	/// </summary>
	public class VFStringArray : List<string>
	{
	}
}
