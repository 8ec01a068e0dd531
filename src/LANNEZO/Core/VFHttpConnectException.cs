using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// A failed HTTP request: the URL, the request that was sent and the response received, if any.
	/// </summary>
	public class VFHttpConnectException : Exception
	{
		public VFHttpConnectException(string message, string url, string request, string response) : base(message)
		{
			Url = url;
			Request = request;
			Response = response;
		}

		public string Url { get; private set; }
		public string Request { get; private set; }
		public string Response { get; private set; }
	}
}
