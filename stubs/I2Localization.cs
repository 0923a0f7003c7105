// Replacement for the I2 Localization plug-in, which can't be had: English texts read from
// Assets/Resources/I2Languages.csv, one "term,text" a line.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> s_texts;

		/// <summary>
		/// An unknown term comes back as itself.
		/// </summary>
		public static string Get(string _term)
		{
			if (null == s_texts)
			{
				s_texts = new Dictionary<string, string>();
				foreach (string _line in File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "I2Languages.csv")))
				{
					string[] _parts = _line.Split(',', 2);
					s_texts[_parts[0]] = _parts[1];
				}
			}
			string _text;
			return s_texts.TryGetValue(_term, out _text) ? _text : _term;
		}
	}
}
