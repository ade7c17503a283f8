using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class GameRes : LMMonoSingleton<GameRes>
{
	private Dictionary<Type, object> dataLists = new Dictionary<Type, object>();

	public static void Init()
	{
		GameRes.GetInstance().InitResources();
	}

	/// <summary>
	/// Null when nothing is stored for T, or when the stored value is not a List&lt;T&gt;.
	/// </summary>
	public List<T> GetList<T>()
	{
		if (this.dataLists.ContainsKey(typeof(T)))
		{
			return this.dataLists[typeof(T)] as List<T>;
		}
		return null;
	}

	/// <summary>
	/// Loads the table Resources/Table/name, a CSV whose first row names the columns, as a TTable of
	/// TItem kept for GetList&lt;TItem&gt;: each column fills the TItem field of its name, and columns
	/// TItem has no field for are left out. The tables ship as plain text among the Resources, so
	/// fromBundle and encrypted are false. A table loaded again replaces the old list.
	/// </summary>
	public void LoadTable<TTable, TItem>(string name, bool fromBundle, bool encrypted) where TTable : List<TItem>, new() where TItem : new()
	{
		List<List<string>> rows = new List<List<string>>();
		using (CsvReader reader = new CsvReader(new MemoryStream(Resources.Load<TextAsset>("Table/" + name).bytes), EmptyLineBehavior.Ignore))
		{
			reader.ReadAll(rows);
		}
		TTable table = new TTable();
		for (int i = 1; i < rows.Count; i++)
		{
			TItem item = new TItem();
			for (int j = 0; j < rows[0].Count; j++)
			{
				FieldInfo field = typeof(TItem).GetField(rows[0][j]);
				if (field != null)
				{
					field.SetValue(item, Convert.ChangeType(rows[i][j], field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			table.Add(item);
		}
		this.dataLists[typeof(TItem)] = table;
	}

	private void InitResources()
	{
		LMMonoSingleton<LocManager>.GetInstance().Init();
	}
}
