/*
 * Steps the list's enumerator by hand with MoveNext, passing each element to the action in
 * enumeration order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// AOTコンパイルでも動く foreach。
/// </summary>
public static class AotSafe
{
	public static void ForEach<T>(IEnumerable<T> list, Action<T> action)
	{
		var enumerator = list.GetEnumerator();
		while (enumerator.MoveNext())
		{
			action(enumerator.Current);
		}
	}
}
