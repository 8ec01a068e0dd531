/*
 * Static string helpers: separator joins, a query-string builder, path and extension splitting,
 * bool and colour text conversions. The Concat family all route through ConcatMark, which joins
 * non-empty arguments with one mark. The splitters cut at the last '.' or '/'.
 */
using System.Globalization;
using System.Text;
using UnityEngine;

namespace LANNEZO.Core
{
	public class VFStringUtil
	{
		#region const
		private const string UnderScore = "_";
		private const string Slash = "/";
		private const string Question = "?";
		private const string Ampersand = "&";
		private const string Equal = "=";
		private const string Period = ".";
		private const string NewLine = "\n";
		#endregion

		private VFStringUtil() {}

		#region join
		public static string Concat(params object[] args)
		{
			return ConcatMark(null, args);
		}

		public static string ConcatUnderScore(params object[] args)
		{
			return ConcatMark(UnderScore, args);
		}

		public static string ConcatSlash(params object[] args)
		{
			return ConcatMark(Slash, args);
		}

		public static string ConcatEqual(params object[] args)
		{
			return ConcatMark(Equal, args);
		}

		public static string ConcatAmpersand(params object[] args)
		{
			return ConcatMark(Ampersand, args);
		}

		public static string ConcatQuestion(params object[] args)
		{
			return ConcatMark(Question, args);
		}

		public static string ConcatNewLine(params object[] args)
		{
			return ConcatMark(NewLine, args);
		}

		/// <summary>
		/// Null arguments and those whose ToString is empty are skipped, and the mark goes only
		/// between kept ones. For example, ConcatSlash("a", null, "", "b") gives "a/b". A null or
		/// empty mark joins with nothing.
		/// </summary>
		private static string ConcatMark(string mark, params object[] args)
		{
			StringBuilder sb = new StringBuilder();

			bool isSetTop = true;
			if (mark == null || mark.Length == 0) {
				mark = string.Empty;
			}
			foreach (var arg in args) {
				if (arg == null || arg.ToString().Length == 0) {
					continue;
				}
				if (isSetTop) {
					isSetTop = false;
				} else {
					sb.Append(mark ?? string.Empty);
				}
				sb.Append(arg);
			}
			return sb.ToString();
		}

		/// <summary>
		/// A null url or dictionary returns url as is, with no '?'. An empty dictionary returns url
		/// plus "?". Otherwise pairs are joined as key=value with '&amp;' in enumeration order, for
		/// example "page?a=1&amp;b=2".
		/// </summary>
		public static string ConcatCgiParams(string url, VFJsonDictionary paramDic)
		{
			StringBuilder sb = new StringBuilder(url).Append(Question);
			if (url == null || paramDic == null) {
				return url;
			}
			bool isTop = true;
			foreach (var param in paramDic) {
				if (isTop) {
					isTop = false;
				} else {
					sb.Append(Ampersand);
				}
				sb.Append(param.Key).Append(Equal).Append(param.Value.ToString());
			}
			return sb.ToString();
		}
		#endregion

		#region splitter

		/// <summary>
		/// Cuts at the last period, so "a.b.png" becomes "a.b". Text without a period comes back
		/// unchanged.
		/// </summary>
		public static string CutExtention(string str)
		{
			if (!str.Contains(Period)) {
				return str;
			}
			return str.Substring(0, str.LastIndexOf(Period));
		}

		public static string GetExtention(string str)
		{
			if (!str.Contains(Period)) {
				return string.Empty;
			}
			return str.Substring(str.LastIndexOf(Period) + 1);
		}

		/// <summary>
		/// Returns the directory part without its trailing slash, or empty when there is no slash.
		/// GetFileName returns the whole path in that case.
		/// </summary>
		public static string CutFileName(string path)
		{
			if (!path.Contains(Slash)) {
				return string.Empty;
			}
			return path.Substring(0, path.LastIndexOf(Slash));
		}

		public static string GetFileName(string path)
		{
			if (!path.Contains(Slash)) {
				return path;
			}
			return path.Substring(path.LastIndexOf(Slash) + 1);
		}
		#endregion

		#region reader
		public static bool ToBool(string value)
		{
			// Null, empty, "0" and "false" in any case read as false. Any other text reads as true.
			if (string.IsNullOrEmpty(value) || value == "0" || string.Equals(value, false.ToString(), System.StringComparison.OrdinalIgnoreCase)) {
				return false;
			}
			return true;
		}

		public static string ToBinaryString(bool value)
		{
			if (value) {
				return "1";
			}
			return "0";
		}

		/// <summary>
		/// Each channel is scaled by 255 and truncated, then written as two lowercase hex digits
		/// with no '#' or alpha. For example, (1, 0.5, 0) gives 255, 127, 0, which becomes
		/// "ff7f00".
		/// </summary>
		public static string ColorToString(Color color)
		{
			int r = (int)(color.r * 255);
			int g = (int)(color.g * 255);
			int b = (int)(color.b * 255);

			StringBuilder sb = new StringBuilder();
			sb.Append(r.ToString("x2"));
			sb.Append(g.ToString("x2"));
			sb.Append(b.ToString("x2"));

			return sb.ToString();
		}
		#endregion

		/// <summary>
		/// Accepts only "#rrggbb". Any other length, or a missing '#', returns defaultColor or
		/// black. Output from ColorToString needs a '#' prefix first. Non-hex digits make int.Parse
		/// throw, and the resulting colour has alpha 1.
		/// </summary>
		public static Color HexToColor(string hex, Color? defaultColor = null)
		{
			if (hex.Length != 7 || hex[0] != '#') {
				return defaultColor == null ? Color.black : defaultColor.Value;
			}

			int r = int.Parse(hex.Substring(1, 2), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.HexNumber);
			int g = int.Parse(hex.Substring(3, 2), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.HexNumber);
			int b = int.Parse(hex.Substring(5, 2), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.HexNumber);
			return new Color(r / 255f, g / 255f, b / 255f);
		}
	}
}
