/// <summary>
/// One mission: each wN is type*1000+count, spawned at 5*N seconds, and the ammo it starts with.
/// </summary>
public class st_mission
{
	public int id;
	public int w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14, w15;
	public int w16, w17, w18, w19, w20, w21, w22, w23, w24, w25, w26, w27, w28, w29, w30;
	public int num_canon;
	public int num_rocket;
}

public partial class st_missionTable
{
	private static st_missionTable instance;

	st_missionTable()
	{
		VALUE = st_table.Load<st_mission>("st_mission");
	}
}
