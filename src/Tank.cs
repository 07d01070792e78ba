/*
 * Tank enemy that drives toward a random point near the origin until inside NEAR_DISTANCE, then
 * fires its cannon. 1.5 s after each shot it picks between firing again, strafing left or strafing
 * right. A strafe targets a point 100 units along VECTOR_LEFT or VECTOR_RIGHT and hands the delay
 * to the base class's fun_autochangeto_shot. About once a second the coroutine eases the hull
 * toward MOVE_TARGET and points the turret at the origin.
 */
using UnityEngine;
using System.Collections;

public class Tank : Enemy {
	public GameObject nongsung, canon;
	Vector3 LAST_ROTATE;
	Vector3 v;
	Vector3 MOVE_TARGET;
	void Start () {
		ENEMYTYPE = EnemyType.TANK;

		base.Start ();
		XoayToNong();
		// Stops at 350 to 399 on |x|+|z|.
		NEAR_DISTANCE = Random.Range(350,400);
		
		StartCoroutine(autoxoay_toMOVETARGET ());
		MOVE_TARGET = 
			new Vector3 (Random.Range(-100,100),transform.localPosition.y, Random.Range(-100,100));
				
				// Same atan2-to-degrees heading as the other vehicles, but with a 180-degree
				// offset.
				LAST_ROTATE = 
			transform.localEulerAngles = 
				new Vector3 (0, 180 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
	}

	void Update () {
		switch (ENEMYSTAGE) {
		case EnemyStage.MOVE:
			if(Mathf.Abs(transform.localPosition.x) + Mathf.Abs(transform.localPosition.z) > NEAR_DISTANCE)
			{
				v = MOVE_TARGET - transform.localPosition;
				v.Normalize();
				v *= 2;
				v.y += 0.1f;
				transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
			}else {
				ChangeToShot();
			}
			break;

			case EnemyStage.MOVE_LEFT:
			case EnemyStage.MOVE_RIGHT:
				v = MOVE_TARGET - transform.localPosition;
				v.Normalize();
				v *= 2;
				v.y += 0.1f;
				transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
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
		// Random.Range(0,3) returns 0, 1 or 2, each with one-third chance.
		int SELECT = Random.Range (0, 3);
		switch(SELECT){
		case 0:
			Shot();
			break;
		case 1:
			ChangeToMoveLeft(Random.Range(4f,6f));
			break;
		case 2:
			ChangeToMoveRight(Random.Range(4f,6f));
			break;

		case 3:
			break;
		case 4:
			break;
		}
	}
	public override void ChangeToMoveLeft(float time = 2)
	{
		ENEMYSTAGE = EnemyStage.MOVE_LEFT;
		StartCoroutine (fun_autochangeto_shot (time));
		// Flattening y before normalizing keeps the strafe on the ground. A VECTOR_LEFT of
		// (0.6,0.5,0.8) becomes (0.6,0,0.8), which already has length 1, so the target is the
		// position plus (60,0,80).
		Vector3 tt = VECTOR_LEFT;
		tt.y = 0;
		tt.Normalize ();
		MOVE_TARGET = 
			tt * 100f + transform.localPosition;
		
		// Takes one turning step at once instead of waiting for the next coroutine tick.
		XoayToNong_toMOVETARGET();
	}
	public override void ChangeToMoveRight(float time = 2)
	{
		ENEMYSTAGE = EnemyStage.MOVE_RIGHT;
		StartCoroutine (fun_autochangeto_shot (time));
		Vector3 tt = VECTOR_RIGHT;
		tt.y = 0;
		tt.Normalize ();
		MOVE_TARGET = 
			tt * 100f + transform.localPosition;
		
		XoayToNong_toMOVETARGET();
	}
	public override void ChangeToDie()
	{
		// Score and death effect run only on the first call; the object is removed after 0.1 s.
		if (ENEMYSTAGE != EnemyStage.DIE) {
			PlaySoundDead ();

			GamePlay.SCORE += ST_ENEMY.score;
			AddEffectWhenDie ();
			ENEMYSTAGE = EnemyStage.DIE;
						Destroy (gameObject,0.1f);
				}
	}
	public void XoayToNong_toMOVETARGET()
	{
		// Hull heading moves 10% of the way to the target on each call.
		LAST_ROTATE = 
			LAST_ROTATE * 0.9f + 0.1f * new Vector3 (0, 180 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
		transform.localEulerAngles = 
			LAST_ROTATE;
		// Sets the turret in world angles from the tank's position, so it points at the origin
		// whatever the hull's heading.
		canon.transform.eulerAngles = 
			new Vector3 (0, 180 + 57.3f * Mathf.Atan2 (transform.localPosition.x - 0, transform.localPosition.z - 0), 0);
	}
	
	public IEnumerator autoxoay_toMOVETARGET()
	{
		while (true) {
						// Steps only every 1.0 to 1.1 s, so the hull turns much more slowly than
						// the helicopter.
						yield return new WaitForSeconds(Random.Range(1.0f,1.1f));
						XoayToNong_toMOVETARGET();
				}
	}
	public override void ChangeToShot ()
	{
		ENEMYSTAGE = EnemyStage.SHOT;
		Shot ();
	}
	public override void Shot ()
	{
		BulletManager.I.AddBulletEnemy (this,GunType.CANON,nongsung.transform.position);
		
		// This coroutine keeps the shoot-or-strafe cycle going after every shot.
		StartCoroutine (autocall_OnShotDone2());
	}
	IEnumerator autocall_OnShotDone2()
	{
		yield return new WaitForSeconds (1.5f);
		OnShotDone2 ();
	}
}
