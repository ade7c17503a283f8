using System;
using System.Collections.Generic;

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

	private void InitResources()
	{
		LMMonoSingleton<LocManager>.GetInstance().Init();
	}
}
