/*
 * Plane enemy that flies straight through the origin to the mirrored point of its spawn, then
 * turns back and repeats. autoshot fires a rocket every 2.03 s, but only while the plane is inside
 * NEAR_DISTANCE and heading toward the origin. The heading is eased toward MOVE_TARGET by a
 * coroutine, at 50% per step. A dying plane shares the MOVE case, so it keeps flying during its
 * 0.1 s before destruction.
 */
using UnityEngine;
using System.Collections;

public class Plane : Enemy {
	public GameObject nongsung;
	
	Vector3 v;
	Vector3 MOVE_TARGET;
	Vector3 LAST_ROTATE;
	void Start () {
		ENEMYTYPE = EnemyType.PLANE;
		base.Start ();
		XoayToNong();
		// 1450 to 1499 on |x|+|z|, the range in which autoshot may fire.
		NEAR_DISTANCE = Random.Range(1450,1500);
		
		StartCoroutine(autoxoay_toMOVETARGET ());
		// Mirror of the spawn through the origin on x and z, at the same height.
		MOVE_TARGET = 
			new Vector3 (-transform.localPosition.x,transform.localPosition.y, -transform.localPosition.z);

		
		ENEMYSTAGE = EnemyStage.MOVE;
		LAST_ROTATE = 
			transform.localEulerAngles = 
				new Vector3 (0, 270 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
		gameObject.tag = "Enemy";
		gameObject.layer = LayerMask.NameToLayer(gameObject.tag);

		StartCoroutine (autoshot());
	}
	
	IEnumerator autoshot()
	{
		while (true) {
			yield return new WaitForSeconds(2.03f);
			if(Mathf.Abs(transform.localPosition.x) + Mathf.Abs(transform.localPosition.z) < NEAR_DISTANCE)
			{
				// Angle between the plane's position and its movement vector. At (1000,0,0) moving
				// along -x the angle is 180, so it fires; once past the origin the angle is near
				// 0, so it stops.
				float goc  = Vector3.Angle(transform.localPosition,v);
				if(goc > 120 && goc < 181)
				{
					Shot();
				}
			}
		}
	}
	void Update () {
		switch (ENEMYSTAGE) {
		case EnemyStage.MOVE:
		case EnemyStage.DIE:
			v = MOVE_TARGET - transform.localPosition;
			v.Normalize();
			v *= 2;
			transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
			if(Mathf.Abs(MOVE_TARGET.x - transform.localPosition.x) + Mathf.Abs(MOVE_TARGET.z - transform.localPosition.z) < 100)
			{
				// Negating the whole vector and then y again flips only x and z. (1200,50,-300)
				// becomes (-1200,50,300).
				MOVE_TARGET = -MOVE_TARGET;
				MOVE_TARGET.y = -MOVE_TARGET.y;
			}
			break;
				


			case EnemyStage.MOVE_LEFT:
			v = MOVE_TARGET - transform.localPosition;
			v.Normalize();
			v *= 2;
			transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
			if(Mathf.Abs(MOVE_TARGET.x - transform.localPosition.x) + Mathf.Abs(MOVE_TARGET.z - transform.localPosition.z) < 50)
			{
				// After arriving it aims at the origin at its current height; the stage stays
				// MOVE_LEFT.
				MOVE_TARGET = Vector3.zero;
				MOVE_TARGET.y = transform.localPosition.y;
			}
			break;
			case EnemyStage.RUN_LEFT:
			v = 
				VECTOR_LEFT;
			v.Normalize();
			v*=2;
			transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
			break;
			
			case EnemyStage.RUN_RIGHT:
			v = 
				VECTOR_RIGHT;
			v.Normalize();
			v*=2;
			transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
			break;
		}
		base.Update ();
		}
	public override void OnShotDone ()
	{
		Debug.Log ("123");
	}
	public void OnShotDone2()
	{
		int SELECT = Random.Range (0, 2);
		switch(SELECT){
		case 0:
			Shot();
			break;
		case 1:
			ChangeToMove(Random.Range(20f,30f));
			break;
		}
	}
	/// <summary>
	/// Only switches to MOVE_LEFT with a random target in ±2000; it does not fire.
	/// </summary>
	public  void ChangeToMove(float time = 2)
	{
		ENEMYSTAGE = EnemyStage.MOVE_LEFT;
		MOVE_TARGET = 
			new Vector3 (Random.Range(-2000,2000), transform.localPosition.y, Random.Range(-2000,2000));
	}
	public override void ChangeToDie()
	{
		if (ENEMYSTAGE != EnemyStage.DIE) {
			PlaySoundDead ();


			GamePlay.SCORE += ST_ENEMY.score;
			ENEMYSTAGE = EnemyStage.DIE;
			Destroy (gameObject,0.1f);
			AddEffectWhenDie ();
				}
	}
	/// <summary>
	/// Blends 50% per call, so it turns much faster than the helicopter's 10%.
	/// </summary>
	public void XoayToNong_toMOVETARGET()
	{
		LAST_ROTATE = 
			LAST_ROTATE * 0.5f + 0.5f * new Vector3 (0, 270 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
		transform.localEulerAngles = 
			LAST_ROTATE;
	}
	
	public IEnumerator autoxoay_toMOVETARGET()
	{
		while (true) {
			yield return new WaitForSeconds(Random.Range(0.05f,0.1f));
			XoayToNong_toMOVETARGET();
		}
	}
	public override void ChangeToShot ()
	{
		ENEMYSTAGE = EnemyStage.SHOT;
		Shot ();
	}
	/// <summary>
	/// Fires a rocket and schedules nothing, so autoshot alone sets the fire rate.
	/// </summary>
	public override void Shot ()
	{
		BulletManager.I.AddBulletEnemy (this,GunType.ROCKET,nongsung.transform.position);
	}
	IEnumerator autocall_OnShotDone2()
	{
		yield return new WaitForSeconds (1.5f);
		OnShotDone2 ();
	}
}
