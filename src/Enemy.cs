/*
 * Behaviour shared by every enemy type. Init loads the stats row, the bullet row and the health.
 * Landing on terrain while in APPEAR makes the enemy taggable as "Enemy", and bullet triggers
 * subtract damage. Move and run states switch to SHOT after a delay unless the enemy has died.
 * Dying or falling below y=-1000 removes it from the EnemyManager list chosen by its type.
 */
using UnityEngine;
using System.Collections;

public enum EnemyStage{
	APPEAR,
	MOVE,
	SHOT,
	SHOTDONE,
	MOVE_LEFT,
	MOVE_RIGHT,
	RUN_LEFT,
	RUN_RIGHT,
	DIE,
	DESTROY
}
public enum EnemyType{
	SOILDER = 0,
	TANK=1,
	HELOCOPTER=2,
	PLANE=3
}

	
public class Enemy : MonoBehaviour {

	/// <summary>
	/// Holds the soldier row until Init replaces it with the row for the real type.
	/// </summary>
	public st_enemy ST_ENEMY = st_enemyTable.getst_enemyByID((int)EnemyType.SOILDER);

	public EnemyStage ENEMYSTAGE;
	public EnemyType ENEMYTYPE;
	public int HEARTH;

	public Animator ANIM;
	public st_bullet ST_BULLET;
	public float NEAR_DISTANCE;

	public void Start () {

		ANIM = this.GetComponent<Animator>();
	
	}

	public void Update () {
		// Enemies that fall below y=-1000 are dropped from their list and destroyed. Soldiers go
		// from the soldier list, every other type from LIST_TANK.
		if(this.transform.localPosition.y<-1000)
		{
			if(ST_ENEMY.id==(int)EnemyType.SOILDER){
				EnemyManager.I.ReMoveSoilder(this);
			}else{
				EnemyManager.I.ReMoveTank(this);
			}
			Destroy(this.gameObject);
			Debug.Log("xoa enemy");
		}


	}

	public void XoayToNong(){
		// The yaw is atan2(x,z) converted to degrees (57.3 per radian), which is the heading of
		// the enemy's own position from the parent's origin; at (100,0,100) it gives 45.
		this.transform.localEulerAngles = new Vector3(0,
			57.3f*Mathf.Atan2(this.transform.localPosition.x,this.transform.localPosition.z),0); 
	}

	public Vector3 calcgocbypos(){
		return 	new Vector3(0,57.3f*Mathf.Atan2(this.transform.localPosition.x,
			this.transform.localPosition.z),0);
	}
	public IEnumerator autoxoay(){
		while(true){
			yield return new WaitForSeconds(Random.Range (1f,1.1f));
			XoayToNong();
		}
	}

	public virtual void Shot(){
		BulletManager.I.AddBulletEnemy(this,GunType.NOMRAL,this.transform.position);
	}


	void OnCollisionEnter (    Collision other) {
		if(other.gameObject.name=="Terrain"&&ENEMYSTAGE==EnemyStage.APPEAR){
			this.gameObject.tag = "Enemy";
			this.gameObject.layer = LayerMask.NameToLayer(this.gameObject.tag);
			ENEMYSTAGE = EnemyStage.MOVE;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		Bullet b=other.GetComponent<Bullet>();
		if(b==null){
			return;
		}

		// Any collider carrying Bullet deals its table damage, and health may go below zero.
		// DoNoChum then runs whatever the outcome, and applies the area kill if that bullet's row
		// allows it.
		HEARTH-=b.ST_BULLET.dame;
		if(HEARTH<=0)
		{
			ChangeToDie();
		}
		b.DoNoChum();

	}

	public void Init(EnemyType type)
	{
		ST_ENEMY = st_enemyTable.getst_enemyByID((int)type);
        ST_BULLET = st_bulletTable.getst_bulletByID(ST_ENEMY.bullet);
		ENEMYTYPE = type;
		HEARTH = ST_ENEMY.hearth;
	}
    

	public virtual void ChangeToShot(){
		ENEMYSTAGE = EnemyStage.SHOT;
		ANIM.Play("shot");


	}

	public virtual void ChangeToDie()
	{

		// This DIE check makes the score, the list removal and the 5-second delayed destroy happen
		// once, even when an area kill and a direct hit both call it.
		if(ENEMYSTAGE!=EnemyStage.DIE){
			GamePlay.SCORE+=ST_ENEMY.score;
			ENEMYSTAGE= EnemyStage.DIE;

			ANIM.Play("die0");
			if(ST_ENEMY.id==(int)EnemyType.SOILDER){
				EnemyManager.I.ReMoveSoilder(this);
				
			}else{
				EnemyManager.I.ReMoveTank(this);

			}
			Destroy(this.gameObject,5);
		}
	}


	/// <summary>
	/// Both vectors are perpendicular to the position on XZ, with a 0.1 lift. At (0,0,100), left is
	/// (-100,0.1,0) and right is (100,0.1,0).
	/// </summary>
	public Vector3 VECTOR_LEFT{
		get{
			return new Vector3(-this.transform.localPosition.z,0.1f,
				this.transform.localPosition.x);
		}
	}
	public Vector3 VECTOR_RIGHT{
		get{
			return new Vector3(this.transform.localPosition.z,0.1f,
				-this.transform.localPosition.x);
		}
	}

	

	public virtual void OnShotDone(){
	}

	public virtual void ChangeToMoveLeft(float time=2){
		ENEMYSTAGE = EnemyStage.MOVE_LEFT;
		StartCoroutine(fun_autochangeto_shot(time));
		ANIM.Play("walk_left");
	}
	public virtual void ChangeToMoveRight(float time=2){
		ENEMYSTAGE  = EnemyStage.MOVE_RIGHT;
		StartCoroutine(fun_autochangeto_shot(time));
		ANIM.Play("walk_right");

	}

	public void ChangeToRunLeft(float time=2){
		ENEMYSTAGE = EnemyStage.RUN_LEFT;
		StartCoroutine(fun_autochangeto_shot(time));
		ANIM.Play("run_left");
	}
	public void ChangeToRunRight(float time=2){
		ENEMYSTAGE  = EnemyStage.RUN_RIGHT;
		StartCoroutine(fun_autochangeto_shot(time));
		ANIM.Play("run_right");

	}



	public IEnumerator fun_autochangeto_shot(float time){
		yield return new WaitForSeconds(time);
		
		// ChangeToDie does not stop this timer, so this check keeps a dead enemy from switching
		// back to SHOT.
		if(ENEMYSTAGE != EnemyStage.DIE){
			ChangeToShot();
		}
	}

	public void AddEffectWhenDie(){
		if(ST_ENEMY.effect_die!="null"){
			EffectManager.I.AddEffect(ST_ENEMY.effect_die, this.transform.localPosition,0.7f,true);
		}
	}

	public void PlaySoundDead(){
		if(Vector3.Distance(this.transform.localPosition,Vector3.zero)<400f){
			GameSoundEffect.I.PlayEffect(ST_ENEMY.fx_dead_near);
		}
		if(Vector3.Distance(this.transform.localPosition,Vector3.zero)<1200f){
			GameSoundEffect.I.PlayEffect(ST_ENEMY.fx_dead_far);
		}
	}
}
