/*
 * Helicopter enemy that flies from its spawn toward a random point near the origin until it is
 * inside NEAR_DISTANCE, then fires its cannon. Every shot schedules OnShotDone2 1.5 s later, which
 * either fires again or sends it to a far random point; arriving there fires again, so
 * shoot-and-move repeats without end. A separate coroutine eases its heading toward MOVE_TARGET,
 * and Update spins both propellers each frame.
 */
using UnityEngine;
using System.Collections;

public class HeloCopter : Enemy {
	/// <summary>
	/// nongsung's world position is where cannon bullets spawn; chongchong0 and chongchong1 are
	/// spun every frame.
	/// </summary>
	public GameObject nongsung, chongchong0, chongchong1;
	
	Vector3 v;
	Vector3 MOVE_TARGET;
	Vector3 xoaychongchong1, xoaychongchong0;
	/// <summary>
	/// Smoothed heading in Euler angles; it is blended toward the target heading so turns are
	/// gradual.
	/// </summary>
	Vector3 LAST_ROTATE;
	void Start () {
		ENEMYTYPE = EnemyType.HELOCOPTER;
		
		base.Start ();
		XoayToNong();
		// Distance of 350 to 399 from the origin, measured as |x|+|z|, at which it stops to shoot.
		NEAR_DISTANCE = Random.Range(350,400);

		StartCoroutine(autoxoay_toMOVETARGET ());
		// First target within ±100 of the origin on x and z, at the helicopter's own height.
		MOVE_TARGET = new Vector3 (Random.Range (-100, 100),transform.localPosition.y, Random.Range (-100, 100));

		xoaychongchong1 = chongchong1.transform.localEulerAngles;
		xoaychongchong0 = chongchong0.transform.localEulerAngles;
		

		ENEMYSTAGE = EnemyStage.MOVE;
		// Yaw is atan2 in radians times 57.3 to get degrees, plus 270. For example, at (0,y,500)
		// with target (0,y,0), atan2(0,500) is 0, so yaw is 270.
		LAST_ROTATE = 
			transform.localEulerAngles = 
				new Vector3 (0, 270 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
	gameObject.tag = "Enemy";
		gameObject.layer = LayerMask.NameToLayer(gameObject.tag);
	}
	
	void Update () {
		switch (ENEMYSTAGE) {
			case EnemyStage.MOVE:
				// Uses |x|+|z| rather than straight distance. At x 300, z 200 the sum is 500,
				// above 400, so it keeps flying.
				if(Mathf.Abs(transform.localPosition.x) + Mathf.Abs(transform.localPosition.z) > NEAR_DISTANCE)
				{
					v = MOVE_TARGET - transform.localPosition;
					v.Normalize();
					v *= 2;
					// Added after normalizing, so it keeps climbing slowly while it approaches.
					v.y += 0.1f;
					transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
				}else {
					ChangeToShot();
				}
				break;

			case EnemyStage.MOVE_LEFT:
				v = MOVE_TARGET - transform.localPosition;
				v.Normalize();
				v *= 2;
				transform.Translate(v * Time.deltaTime * ST_ENEMY.move_speed,Space.World);
				// Arrival means within 50 units on |dx|+|dz|; height is ignored.
				if(Mathf.Abs(MOVE_TARGET.x - transform.localPosition.x) + Mathf.Abs(MOVE_TARGET.z - transform.localPosition.z) < 50)
				{
					ChangeToShot();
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
		// Fixed degrees are added each frame, so propeller spin speed follows the frame rate.
		xoaychongchong1.x += 39;
		chongchong1.transform.localEulerAngles = xoaychongchong1;
		xoaychongchong0.z += 37;
		chongchong0.transform.localEulerAngles = xoaychongchong0;
	}
	public override void OnShotDone ()
	{
		Debug.Log ("123");
	}
	/// <summary>
	/// Random.Range(0,2) returns 0 or 1 with equal chance.
	/// </summary>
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
	public  void ChangeToMove(float time = 2)
	{
		ENEMYSTAGE = EnemyStage.MOVE_LEFT;
		// Far target anywhere in ±2000 on x and z at the current height.
		MOVE_TARGET = 
			new Vector3 (Random.Range(-2000,2000), transform.localPosition.y, Random.Range(-2000,2000));
		// Retries until the point is outside NEAR_DISTANCE on the ground plane.
		while(Mathf.Sqrt(MOVE_TARGET.x * MOVE_TARGET.x + MOVE_TARGET.z * MOVE_TARGET.z) < NEAR_DISTANCE)
		{
			MOVE_TARGET = 
				new Vector3 (Random.Range(-2000,2000), transform.localPosition.y, Random.Range(-2000,2000));
		}
	}
	/// <summary>
	/// The DIE check stops a second hit from adding the score twice.
	/// </summary>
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
	/// Each call moves the heading 10% of the way to the target. From 0 toward 100 it goes to 10,
	/// then 19.
	/// </summary>
	public void XoayToNong_toMOVETARGET()
	{
		LAST_ROTATE = 
			LAST_ROTATE * 0.9f + 0.1f * new Vector3 (0, 270 + 57.3f * Mathf.Atan2 (transform.localPosition.x - MOVE_TARGET.x, transform.localPosition.z - MOVE_TARGET.z), 0);
		transform.localEulerAngles = 
			LAST_ROTATE;
	}
	
	public IEnumerator autoxoay_toMOVETARGET()
	{
		while (true) {
						// Called every 0.05 to 0.1 s, so the heading settles within a second or
						// two.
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
	/// Scheduling OnShotDone2 here is what keeps the shoot-or-move cycle running.
	/// </summary>
	public override void Shot ()
	{
		BulletManager.I.AddBulletEnemy (this,GunType.CANON,nongsung.transform.position);

		StartCoroutine (autocall_OnShotDone2());
	}
	IEnumerator autocall_OnShotDone2()
	{
		yield return new WaitForSeconds (1.5f);
		OnShotDone2 ();
	}
}
