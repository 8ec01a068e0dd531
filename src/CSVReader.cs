using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a comma or line separated word file (the NG word list) through WWW, so it also works
/// from inside the app package. NGWordLoad is a coroutine; GetCSVData gives the words once it has run.
/// </summary>
public class CSVReader
{
	private List<string> CSVData = new List<string>();

	public IEnumerator NGWordLoad(string filePath, string charSet)
	{
		// Android gives the streaming assets as a URL; elsewhere it is a plain path.
		string url = filePath.Contains("://") ? filePath : "file://" + filePath;
		WWW www = new WWW(url);
		yield return www;

		CSVData = new List<string>();
		string text = Encoding.GetEncoding(charSet).GetString(www.bytes);
		foreach (string word in text.Split(',', '\r', '\n'))
		{
			string trimmed = word.Trim();
			if (trimmed.Length != 0)
			{
				CSVData.Add(trimmed);
			}
		}
	}

	public List<string> GetCSVData()
	{
		return CSVData;
	}
}
