using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads a table's CSV text from Resources: the header row names the fields, each later row is one
/// entry keyed by its id.
/// </summary>
public static class st_table
{
	public static Dictionary<int, T> Load<T>(string name) where T : new()
	{
		Dictionary<int, T> rows = new Dictionary<int, T>();
		string[] lines = (Resources.Load(name) as TextAsset).text.Trim().Split('\n');
		string[] header = lines[0].Trim().Split(',');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Trim().Split(',');
			T row = new T();
			for (int j = 0; j < header.Length; j++)
			{
				System.Reflection.FieldInfo field = typeof(T).GetField(header[j]);
				field.SetValue(row, System.Convert.ChangeType(cells[j], field.FieldType, CultureInfo.InvariantCulture));
			}
			rows.Add(int.Parse(cells[0]), row);
		}
		return rows;
	}
}
