using System.Collections.Generic;

/// <summary>
/// One bullet row. Ids 0 to 4 are the player's guns by GunType value; the enemies' bullets follow.
/// </summary>
public class st_bullet
{
	public int id;
	public string prefap;
	public float speed;
	public float scale;
	public int dame;
	public float interval;
	public int is_folow;
	public int is_mine;
	public float explore_size;
	public string effect_hit;
	public string fx_start;
	public string fx_end_near;
	public string fx_end_far;
	public string fx_hit_me;
}

public class st_bulletTable
{
	public Dictionary<int, st_bullet> VALUE = st_table.Load<st_bullet>("st_bullet");
	private static st_bulletTable instance;

	public static st_bulletTable I
	{
		get
		{
			if (instance == null)
			{
				instance = new st_bulletTable();
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns null when the id is not in the table.
	/// </summary>
	public static st_bullet getst_bulletByID(int id)
	{
		if (!I.VALUE.ContainsKey(id))
		{
			return null;
		}
		return I.VALUE[id];
	}
}
