using System.Collections.Generic;
public partial class st_missionTable
{
	public Dictionary<int, st_mission> VALUE;
	
	public static st_missionTable I
	{
		// Created on first access; the constructor fills VALUE from the table's text.
		get
		{
			if (instance == null)
			{
				instance = new st_missionTable();
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns null when the id is not in the table, so callers must check before using the result.
	/// </summary>
	public static st_mission getst_missionByID(int id) 
	{
		if (!I.VALUE.ContainsKey(id))
				{
						return null;
				}
        return I.VALUE[id];
    }
}
