/*
 * Foot soldier enemy that walks straight toward the origin at a fixed speed factor of 10, not
 * ST_ENEMY.move_speed, and shoots once inside NEAR_DISTANCE. The side stages walk or run along the
 * base class's VECTOR_LEFT and VECTOR_RIGHT. On death it plays a death animation that matches the
 * direction it was moving and keeps the body for 5 s.
 */
using UnityEngine;

public class Soilder : Enemy {
	Vector3 v;

	void Start () {
		base.Start ();
		XoayToNong();
		StartCoroutine (autoxoay ());
		// 80 to 119 on |x|+|z|.
		NEAR_DISTANCE = Random.Range (80, 120);
	}
	
	void Update () {
		switch (ENEMYSTAGE) {
			case EnemyStage.MOVE:
				if(Mathf.Abs(transform.localPosition.x) + Mathf.Abs(transform.localPosition.z) > NEAR_DISTANCE)
			{
					// Heads for the origin itself, not a random point near it.
					v = -transform.localPosition;
					v.Normalize();
					v *= 2;
					v.y += 0.1f;
				transform.Translate(v * Time.deltaTime*10,Space.World);
				}else{
					ChangeToShot();
				}
			break;
			case EnemyStage.MOVE_LEFT:
				v = 
						VECTOR_LEFT;
					v.Normalize();
					// Walking uses factor 1 and running uses 2, so walking covers 10 units/s and
					// running 20.
					v*=1;
					transform.Translate(v * Time.deltaTime*10,Space.World);
				break;

			case EnemyStage.MOVE_RIGHT:
				v = 
					VECTOR_RIGHT;
				v.Normalize();
				v*=1;
				transform.Translate(v * Time.deltaTime*10,Space.World);
				break;

			case EnemyStage.RUN_LEFT:
				v = 
						VECTOR_LEFT;
					v.Normalize();
					v*=2;
					transform.Translate(v * Time.deltaTime*10,Space.World);
				break;
			
			case EnemyStage.RUN_RIGHT:
				v = 
						VECTOR_RIGHT;
					v.Normalize();
					v*=2;
					transform.Translate(v * Time.deltaTime*10,Space.World);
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
		// Five equally likely outcomes: stay put, walk left or right, or run left or right, each
		// for 3 to 5 s.
		int SELECT = Random.Range (0, 5);
		switch(SELECT){
		case 0:
			break;
		case 1:
			ChangeToMoveLeft(Random.Range(3f,5f));
			break;
		case 2:
			ChangeToMoveRight(Random.Range(3f,5f));
			break;

		case 3:
			ChangeToRunLeft(Random.Range(3f,5f));
			break;
		case 4:
			ChangeToRunRight(Random.Range(3f,5f));
			break;
		}
	}
	public override void ChangeToDie()
	{
		if (ENEMYSTAGE != EnemyStage.DIE) {
			// Saved before switching to DIE so the death animation can match how it was moving.
			EnemyStage lastStage = ENEMYSTAGE;
			// The death sound only plays within 400 units of the origin.
			if(Vector3.Distance(transform.localPosition,Vector3.zero) < 400)
			{
				STSound.Instance.PlayList_Soldead__random(-1,1,1,1,1);
			}
			GamePlay.SCORE += ST_ENEMY.score;
			ENEMYSTAGE = EnemyStage.DIE;
			// The 5 s delay leaves time for the death animation to play before removal.
			Destroy (gameObject,5f);

			if(lastStage == EnemyStage.MOVE_LEFT || lastStage == EnemyStage.RUN_LEFT )
			{
				ANIM.Play("die_left");
			}else 
				if(lastStage == EnemyStage.MOVE_RIGHT || lastStage == EnemyStage.RUN_RIGHT )
			{
				ANIM.Play("die_right");
			}else{
				// With no sideways motion it picks die0, die1 or die2 at random.
				ANIM.Play("die" + Random.Range (0, 3));
			}

			
			AddEffectWhenDie ();
		}
	}
}
