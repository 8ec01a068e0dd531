/*
 * Turns strings and numbers into display text, and the message methods build on the string ones.
 * For example, GetBoldAndFormatNumberMessage formats first and then bolds, so 1500 becomes
 * "[b]1,500[/b]".
 */
using System.Text.RegularExpressions;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 文字列の表示用の変換。
/// </summary>
public static class StringUtil
{
	/// <summary> 本文中でユーザーの姓に置き換える文字列。</summary>
	private const string LastNameTag = "{last_name}";

	/// <summary> 本文中でユーザーの名に置き換える文字列。</summary>
	private const string FirstNameTag = "{first_name}";

	/// <summary>
	/// "#rrggbb" を色にする。形が違えば defaultColor(なければ黒)。
	/// </summary>
	public static Color HexToColor(this string hex, Color? defaultColor = null)
	{
		return VFStringUtil.HexToColor(hex, defaultColor);
	}

	/// <summary>
	/// 3桁ごとにカンマを入れる。1234567 は "1,234,567"。
	/// </summary>
	public static string FormatNumber(this int number)
	{
		// With no format provider, the separator comes from the current culture. A negative value
		// keeps its sign, so -1234 gives "-1,234".
		return number.ToString("#,0");
	}

	/// <summary>
	/// 太字のタグで囲む。
	/// </summary>
	public static string AddBoldTags(string text)
	{
		return "[b]" + text + "[/b]";
	}

	public static IVFMessage AddBoldTags(IVFMessage message)
	{
		return new VFMessage(AddBoldTags(message.Message));
	}

	public static IVFMessage GetFormatNumberMessage(this int number)
	{
		return new VFMessage(FormatNumber(number));
	}

	public static IVFMessage GetBoldAndFormatNumberMessage(this int number)
	{
		return new VFMessage(AddBoldTags(FormatNumber(number)));
	}

	/// <summary>
	/// 本文中の姓と名の置き換え文字列を、ユーザーの名前にする。
	/// </summary>
	public static string ReplaceUserName(string text)
	{
		// A null text throws. Every occurrence of each tag is replaced with the names
		// SessionManager holds at call time.
		return text.Replace(LastNameTag, SessionManager.UserStatus.UserLastName).Replace(FirstNameTag, SessionManager.UserStatus.UserFirstName);
	}

	/// <summary>
	/// シナリオのラベルに含まれる行番号。番号がなければ 0。
	/// </summary>
	public static int GetLineNumber(string unitLabel)
	{
		// Only the first run of digits is used, and null counts as empty, so "scene12_3" gives 12.
		// A run too long for int makes int.Parse throw.
		var match = Regex.Match(unitLabel ?? string.Empty, @"\d+");
		return match.Success ? int.Parse(match.Value) : 0;
	}
}
