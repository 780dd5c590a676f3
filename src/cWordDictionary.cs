using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The word list the boards are searched with: one upper-case word a line in the Words resource,
/// loaded once.
/// </summary>
public class cWordDictionary : Singleton<cWordDictionary>
{
	List<string> words;

	public List<string> Words {
		get {
			return words;
		}
	}

	public void Open()
	{
		if (words != null) {
			return;
		}
		words = new List<string>();
		TextAsset ta = Resources.Load("Words") as TextAsset;
		if (ta != null) {
			StringReader sr = new StringReader(ta.text);
			string line;
			while ((line = sr.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length > 0) {
					words.Add(line.ToUpperInvariant());
				}
			}
		}
	}
}
