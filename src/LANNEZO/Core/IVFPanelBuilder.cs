using System;
using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// A builder whose object carries its own UIPanel; scenes list these in PanelList.
	/// </summary>
	public interface IVFPanelBuilder : IVFGameObjectBuilder
	{
		Enum NameAndDepth { get; set; }
		List<IVFGameObjectBuilder> Children { get; }
	}
}
