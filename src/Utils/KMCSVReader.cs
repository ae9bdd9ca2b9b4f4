using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.syderex.utils
{
	public static class KMCSVReader
	{
		/// <summary>
		/// The rows of the CSV text asset under Resources, each from the header's names to the row's
		/// values. Blank lines are skipped; values are plain, without quotes.
		/// </summary>
		public static List<Dictionary<string, object>> Read(string file)
		{
			var rows = new List<Dictionary<string, object>>();
			TextAsset data = Resources.Load(file) as TextAsset;
			string[] lines = data.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			string[] header = lines[0].Split(',');
			for (int i = 1; i < lines.Length; i++)
			{
				string[] values = lines[i].Split(',');
				var row = new Dictionary<string, object>();
				for (int j = 0; j < header.Length && j < values.Length; j++)
				{
					row[header[j].Trim()] = values[j].Trim();
				}
				rows.Add(row);
			}
			return rows;
		}
	}
}
