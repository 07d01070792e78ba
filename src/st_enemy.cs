using System.Collections.Generic;

/// <summary>
/// One enemy row, by EnemyType value.
/// </summary>
public class st_enemy
{
	public int id;
	public string prefap;
	public int hearth;
	public int score;
	public int bullet;
	public float move_speed;
	public string effect_die;
	public string fx_dead_near;
	public string fx_dead_far;
}

public class st_enemyTable
{
	public Dictionary<int, st_enemy> VALUE = st_table.Load<st_enemy>("st_enemy");
	private static st_enemyTable instance;

	public static st_enemyTable I
	{
		get
		{
			if (instance == null)
			{
				instance = new st_enemyTable();
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns null when the id is not in the table.
	/// </summary>
	public static st_enemy getst_enemyByID(int id)
	{
		if (!I.VALUE.ContainsKey(id))
		{
			return null;
		}
		return I.VALUE[id];
	}
}
