using System;
using System.Text;

namespace LANNEZO.Core
{
	/// <summary>
	/// Protocol encoding of request values: the UTF-8 bytes in URL-safe Base64 ('-' and '_' for
	/// '+' and '/', no '=' padding), so an encoded value can go into a URL as it is.
	/// </summary>
	public static class VFEncryptUtil
	{
		public static string Encode(string target)
		{
			if (target == null) {
				return null;
			}
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(target)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}
	}
}
