using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// JSON that could not be analyzed; carries the offending JSON or a description.
	/// </summary>
	public class VFJsonAnalyzeException : Exception
	{
		public VFJsonAnalyzeException(string message) : base(message)
		{
		}

		public VFJsonAnalyzeException(VFJsonDictionary json) : base("Cannot analyze json : " + (json == null ? "null" : json.Json))
		{
			Json = json;
		}

		public VFJsonDictionary Json { get; private set; }
	}
}
