/*
 * Builds the current mission's wave schedule and spawns enemies from it. Soldiers go in
 * LIST_SOILDER and every other type in LIST_TANK, and Bullet and Enemy search and prune these
 * lists. Each positive mission field w1..w30 packs a wave as type*1000+count, timed by its slot at
 * 5-second steps. So w3 runs at 15 seconds even if w2 is empty. A single coroutine waits out the
 * gaps, spawns each wave, then sets GamePlay's last-wave flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {

	/// <summary>
	/// Filled in slot order, so time_out rises along the list, which the gap arithmetic in
	/// autoloadwaves relies on.
	/// </summary>
	public List<waveinfo> WAVES= new List<waveinfo>();
	public List<Enemy> LIST_SOILDER= new List<Enemy>();
	public List<Enemy> LIST_TANK = new List<Enemy>();
	public static EnemyManager I;
	
	public static st_mission ST_MISSION;
	void Awake(){
		I = this;
	}
	void Start () {
		LoadMisssion();
		
	}
	
	void Update () {

	}
	public void LoadMisssion(){

		// Clearing first lets a reload drop the previous mission's waves.
		WAVES.Clear();


		ST_MISSION = GamePlay.STATIC_MISSION;

		// E.g. w1=2015 gives type 2015/1000=2 (HELOCOPTER) and count 2015%1000=15, at 5 seconds.
		// Zero or negative fields add no wave, and counts can only be 0 to 999.
		if(ST_MISSION.w1>0)
			WAVES.Add(new waveinfo(ST_MISSION.w1/1000,ST_MISSION.w1%1000,5));
		if(ST_MISSION.w2>0)
			WAVES.Add(new waveinfo(ST_MISSION.w2/1000,ST_MISSION.w2%1000,10));
		if(ST_MISSION.w3>0)
			WAVES.Add(new waveinfo(ST_MISSION.w3/1000,ST_MISSION.w3%1000,15));
		if(ST_MISSION.w4>0)
			WAVES.Add(new waveinfo(ST_MISSION.w4/1000,ST_MISSION.w4%1000,20));
		if(ST_MISSION.w5>0)
			WAVES.Add(new waveinfo(ST_MISSION.w5/1000,ST_MISSION.w5%1000,25));
		if(ST_MISSION.w6>0)
			WAVES.Add(new waveinfo(ST_MISSION.w6/1000,ST_MISSION.w6%1000,30));
		if(ST_MISSION.w7>0)
			WAVES.Add(new waveinfo(ST_MISSION.w7/1000,ST_MISSION.w7%1000,35));
		if(ST_MISSION.w8>0)
			WAVES.Add(new waveinfo(ST_MISSION.w8/1000,ST_MISSION.w8%1000,40));
		if(ST_MISSION.w9>0)
			WAVES.Add(new waveinfo(ST_MISSION.w9/1000,ST_MISSION.w9%1000,45));
		if(ST_MISSION.w10>0)
			WAVES.Add(new waveinfo(ST_MISSION.w10/1000,ST_MISSION.w10%1000,50));
		if(ST_MISSION.w11>0)
			WAVES.Add(new waveinfo(ST_MISSION.w11/1000,ST_MISSION.w11%1000,55));
		if(ST_MISSION.w12>0)
			WAVES.Add(new waveinfo(ST_MISSION.w12/1000,ST_MISSION.w12%1000,60));
		if(ST_MISSION.w13>0)
			WAVES.Add(new waveinfo(ST_MISSION.w13/1000,ST_MISSION.w13%1000,65));
		if(ST_MISSION.w14>0)
			WAVES.Add(new waveinfo(ST_MISSION.w14/1000,ST_MISSION.w14%1000,70));
		if(ST_MISSION.w15>0)
			WAVES.Add(new waveinfo(ST_MISSION.w15/1000,ST_MISSION.w15%1000,75));
		if(ST_MISSION.w16>0)
			WAVES.Add(new waveinfo(ST_MISSION.w16/1000,ST_MISSION.w16%1000,80));
		if(ST_MISSION.w17>0)
			WAVES.Add(new waveinfo(ST_MISSION.w17/1000,ST_MISSION.w17%1000,85));
		if(ST_MISSION.w18>0)
			WAVES.Add(new waveinfo(ST_MISSION.w18/1000,ST_MISSION.w18%1000,90));
		if(ST_MISSION.w19>0)
			WAVES.Add(new waveinfo(ST_MISSION.w19/1000,ST_MISSION.w19%1000,95));
		if(ST_MISSION.w20>0)
			WAVES.Add(new waveinfo(ST_MISSION.w20/1000,ST_MISSION.w20%1000,100));
		if(ST_MISSION.w21>0)
			WAVES.Add(new waveinfo(ST_MISSION.w21/1000,ST_MISSION.w21%1000,105));
		if(ST_MISSION.w22>0)
			WAVES.Add(new waveinfo(ST_MISSION.w22/1000,ST_MISSION.w22%1000,110));
		if(ST_MISSION.w23>0)
			WAVES.Add(new waveinfo(ST_MISSION.w23/1000,ST_MISSION.w23%1000,115));
		if(ST_MISSION.w24>0)
			WAVES.Add(new waveinfo(ST_MISSION.w24/1000,ST_MISSION.w24%1000,120));
		if(ST_MISSION.w25>0)
			WAVES.Add(new waveinfo(ST_MISSION.w25/1000,ST_MISSION.w25%1000,125));
		if(ST_MISSION.w26>0)
			WAVES.Add(new waveinfo(ST_MISSION.w26/1000,ST_MISSION.w26%1000,130));
		if(ST_MISSION.w27>0)
			WAVES.Add(new waveinfo(ST_MISSION.w27/1000,ST_MISSION.w27%1000,135));
		if(ST_MISSION.w28>0)
			WAVES.Add(new waveinfo(ST_MISSION.w28/1000,ST_MISSION.w28%1000,140));
		if(ST_MISSION.w29>0)
			WAVES.Add(new waveinfo(ST_MISSION.w29/1000,ST_MISSION.w29%1000,145));
		if(ST_MISSION.w30>0)
			WAVES.Add(new waveinfo(ST_MISSION.w30/1000,ST_MISSION.w30%1000,150));

		// Stops the schedule from an earlier load so that two coroutines never spawn waves
		// together.
		if(fautoloadwaves!=null){
			StopCoroutine(fautoloadwaves);

		}

		fautoloadwaves = autoloadwaves();
		StartCoroutine(fautoloadwaves);

	}
	IEnumerator fautoloadwaves;
	/// <summary>
	/// Waits the gap between wave times. For w1 and w3 only, it waits 5, spawns, waits 15-5=10,
	/// spawns, then flags the last wave.
	/// </summary>
	IEnumerator autoloadwaves(){


		// last_time holds the previous wave's absolute time, so each wait is only the gap. With w1
		// and w3 the waits are 5 and then 10.
		float last_time=0;
		for (int i = 0; i < WAVES.Count; i++)
		{
			yield return new WaitForSeconds(WAVES[i].time_out-last_time);
			last_time = WAVES[i].time_out;
			AddWave(WAVES[i]);
		}

		// If WAVES is empty, the loop is skipped and this is set at once, during LoadMisssion's
		// StartCoroutine call.
		GamePlay.I.IS_LAST_WAVE = true;
	}
	public void AddWave(waveinfo winfo)
	{
		switch (winfo.type)
		{
		case (int)EnemyType.SOILDER:// linh bo binh
			{
				// The random value is used as an angle in radians, so any direction around a ring
				// of radius 890 is possible. Each soldier then adds an integer offset of -100 to
				// 99 on X and Z, since the int Range excludes its maximum.
				float bienposrandom = Random.Range(0f,500f);
				Vector3 vec_base = new Vector3(890 * Mathf.Cos(bienposrandom), 0, 890 * Mathf.Sin(bienposrandom));
				st_enemy EN=st_enemyTable.getst_enemyByID(winfo.type);
				for (int i=0;i<winfo.number;i++)
				{
					Enemy go=AddAEnemy(EN.prefap,vec_base+new Vector3(Random.Range(-100,100),0,Random.Range(-100,100)),EnemyType.SOILDER);
					// This is the list DoNoChum scans for area kills.
					LIST_SOILDER.Add(go);
				}
			}



			break;
		case (int)EnemyType.TANK://xe tank
			{
				float bienposrandom = Random.Range(0f,500f);
				Vector3 vec_base = new Vector3(890 * Mathf.Cos(bienposrandom), 0, 890 * Mathf.Sin(bienposrandom));
				st_enemy EN=st_enemyTable.getst_enemyByID(winfo.type);
				for (int i=0;i<winfo.number;i++)
				{
					Enemy go=AddAEnemy(EN.prefap,vec_base+new Vector3(Random.Range(-100,100),0,Random.Range(-100,100)),EnemyType.TANK);
					// Tanks, helicopters and planes all share LIST_TANK, matching Enemy, which
					// sends every non-soldier to ReMoveTank.
					LIST_TANK.Add(go);
				}
			}
			break;
		// Helicopters and planes spawn further out and higher.
		case (int)EnemyType.HELOCOPTER:// trc thc
			{
				float bienposrandom = Random.Range(0f,500f);
				// Helicopters use a ring of 2000 at y=10, plus -500..499 on X and Z and 30..32 on
				// Y, so they start about 40 to 42 high. Planes use 2500 and 40, giving 70 to 72.
				Vector3 vec_base = new Vector3(2000 * Mathf.Cos(bienposrandom), 10, 2000 * Mathf.Sin(bienposrandom));
				st_enemy EN=st_enemyTable.getst_enemyByID(winfo.type);
				for (int i=0;i<winfo.number;i++)
				{
					Enemy go=AddAEnemy(EN.prefap,vec_base+new Vector3(Random.Range(-500,500),Random.Range(30f,32f),Random.Range(-500,500)),EnemyType.HELOCOPTER);
					LIST_TANK.Add(go);
				}
			}
			break;
		case (int)EnemyType.PLANE://may bay
			{
				float bienposrandom = Random.Range(0f,500f);
				Vector3 vec_base = new Vector3(2500 * Mathf.Cos(bienposrandom), 40, 2500 * Mathf.Sin(bienposrandom));
				st_enemy EN=st_enemyTable.getst_enemyByID(winfo.type);
				for (int i=0;i<winfo.number;i++)
				{
					Enemy go=AddAEnemy(EN.prefap,vec_base+new Vector3(Random.Range(-500,500),Random.Range(30f,32f),Random.Range(-500,500)),EnemyType.PLANE);
					LIST_TANK.Add(go);
				}
			}
			break;
		default:
			Debug.Log("chua ho tro kiu linh nay");
			break;
		}
	}

	public Enemy AddAEnemy(string prefap,Vector3 pos,EnemyType type)
	{
		// The tag and layer stay "none" until the enemy lands on terrain. The prefab needs an
		// Enemy component, or a subclass, for Init to run.
		GameObject go= Instantiate(Resources.Load("Enemy/"+prefap)) as GameObject;
		go.transform.parent = this.transform;
		go.transform.localPosition = pos;
		go.tag = "none";
		go.layer = LayerMask.NameToLayer(go.tag);
		Enemy e=go.GetComponent<Enemy>();
		e.Init(type);
		return e;


	}
	public void ReMoveSoilder(Enemy e){
		// List.Remove takes out the first match and returns false if the enemy is already gone, so
		// a second removal does nothing.
		LIST_SOILDER.Remove(e);
	}
	public void ReMoveTank(Enemy e){
		LIST_TANK.Remove(e);
	}




}

/// <summary>
/// One scheduled wave: an EnemyType code, a unit count, and the seconds after load at which it
/// spawns.
/// </summary>
public class waveinfo
{
	public int type;
	public int number;
	public float time_out;
	public waveinfo(int type_,int number_,float time_out_)
	{
		type = type_;
		number = number_;
		time_out = time_out_;
	}
}
