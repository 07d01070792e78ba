/*
 * Moves a fired shot each frame, optionally steering it toward CURRENT_ENEMY, and on trigger
 * contact shows a hit effect or smoke, destroys itself and, on terrain, kills nearby soldiers and
 * plays distance-based sounds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public Vector3 velocity;
	public GunType gun_type;
	public st_bullet ST_BULLET;
    public bool IS_MINE=true;
    public Vector3 DIRECTION;
	public Enemy CURRENT_ENEMY;
    void Start()
	{
	}
    /// <summary>
    /// Must run before the first Update, which reads ST_BULLET. Normalizing means speed comes only
    /// from the table row; e.g. (3,0,4) at speed 10 gives velocity (6,0,8).
    /// </summary>
    public void Init(int id,Vector3 direction)
    {
        ST_BULLET = st_bulletTable.getst_bulletByID(id);
        direction.Normalize();
        velocity = direction * ST_BULLET.speed;
        DIRECTION = direction;

    }
	// Update is called once per frame
	void Update() {
        this.transform.Translate(velocity * Time.deltaTime,Space.World);
		//xoay di neu target


 		if(ST_BULLET.is_folow==1&&CURRENT_ENEMY!=null){
			Vector3 vec_target = (CURRENT_ENEMY.transform.localPosition-this.transform.localPosition);
			vec_target.Normalize();

            // Each frame keeps 95% of the old heading and adds 5% toward the target, so turns are
            // gradual; renormalizing keeps the speed constant.
            DIRECTION = DIRECTION*0.95f + vec_target * 0.05f;
            DIRECTION.Normalize();
            velocity = DIRECTION * ST_BULLET.speed;


		}
	}
	void OnTriggerEnter(    
        Collider other) {
		if(ST_BULLET.effect_hit!="null"){
			EffectManager.I.AddEffect(ST_BULLET.effect_hit, this.transform.localPosition,0.5f,true);
		}else{
        	if(IS_MINE){
        		//add neu own mines
                BulletManager.I.AddSmoke(this);
        	}
        	else{
        	}
		}
		//destroy bullet

		Destroy(this.gameObject);
		// Destroy is deferred to the end of the frame, so this terrain branch still runs.
		if (other.name == "Terrain")
			{
				DoNoChum();
				
				// Under 400 from the origin both the near and far sounds play; between 400 and
				// 1200 only the far one plays.
				if(Vector3.Distance(this.transform.localPosition,Vector3.zero)<400f){
					GameSoundEffect.I.PlayEffect(ST_BULLET.fx_end_near);
				}
				if(Vector3.Distance(this.transform.localPosition,Vector3.zero)<1200f){
					GameSoundEffect.I.PlayEffect(ST_BULLET.fx_end_far);
				}
			}
	}
    

	public void DoNoChum(){

		//neu co kich no thi tinh tung cai
				if(ST_BULLET.is_mine==1&&ST_BULLET.explore_size>0){
					// Walks the list backward, as ChangeToDie may remove the enemy from it.
					for (int j = EnemyManager.I.LIST_SOILDER.Count - 1; j >= 0; j--)
					{
						Enemy e1=EnemyManager.I.LIST_SOILDER[j];
						if(e1!=null){

							// Manhattan distance on X and Z only, with height ignored; offsets of
							// 30 and 40 give 70, which kills only if explore_size is above 70.
							if(Mathf.Abs(e1.transform.localPosition.x-this.transform.localPosition.x)+Mathf.Abs(e1.transform.localPosition.z-this.transform.localPosition.z)<ST_BULLET.explore_size){
								e1.ChangeToDie();
							}
						}
					}
				}
	}
}
