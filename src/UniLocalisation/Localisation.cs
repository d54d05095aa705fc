using System.Collections.Generic;
using UnityEngine;

namespace UniLocalisation
{
	/// <summary>
	/// Texts of the game, from Resources/Localisation (one key=text a line).
	/// </summary>
	public static class Localisation
	{
		private static Dictionary<string, string> table;

		//------------------------------------------------------------------------
		/// <summary>
		/// The key itself when the table lacks it.
		/// </summary>
		public static string GetString(string key)
		{
			if(table == null)
			{
				table = new Dictionary<string, string>();
				foreach(string line in Resources.Load<TextAsset>("Localisation").text.Split('\n'))
				{
					int separator = line.IndexOf('=');
					if(separator > 0)
						table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
				}
			}

			string text;
			return table.TryGetValue(key, out text) ? text : key;
		}
	}
}
