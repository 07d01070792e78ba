using UnityEngine;

/// <summary>
/// The enum values double as bullet table ids and as smoke_object indices.
/// </summary>
public enum GunType{
    NOMRAL = 0,
	DOUBLE= 1,
	CANON=2,
	LAZER=3,
	ROCKET=4,
    END
}
public class BulletManager : MonoBehaviour {
    public static BulletManager I;
   	public Object[] smoke_object;
    public Transform[] shotpoes;
    /// <summary>
    /// Single scene instance; a later Awake replaces I.
    /// </summary>
    void Awake()
    {
        I = this;
    }
    void Start () {
	
	}
	
	void Update () {
	
	}
    /// <summary>
    /// Player shot. The bullet row is the GunType value. The shot spawns at MEControl's position
    /// and rotation and homes on enemy if one is given.
    /// </summary>
    public void AddBulletMe(Vector3 v,GunType guntype,Enemy enemy=null)
    {
		st_bullet ST_BULLET=st_bulletTable.getst_bulletByID((int)guntype);

		GameSoundEffect.I.PlayEffect(ST_BULLET.fx_start);

            // The prefab is loaded from Resources/Bullet/ by the table's prefap name.
            GameObject go = Instantiate(Resources.Load("Bullet/" + ST_BULLET.prefap)) as GameObject;
            go.transform.parent = this.transform;
            go.transform.position = MEControl.I.transform.position;
            go.tag = "Bullet0";
            // The layer name must match the tag, so a "Bullet0" layer must exist. NameToLayer
            // returns -1 for an unknown name.
            go.layer = LayerMask.NameToLayer(go.tag);
            go.transform.localEulerAngles = MEControl.I.transform.localEulerAngles;
			go.transform.localScale = Vector3.one*ST_BULLET.scale;
            // Bullets that hit nothing are removed after 10 seconds.
            Destroy(go, 10);
        
        Bullet b = go.GetComponent<Bullet>();
        if (b == null) b = go.AddComponent<Bullet>();
        v.Normalize();
        b.Init((int)guntype,v);
        b.CURRENT_ENEMY = enemy;
        switch(MEControl.I.GUNTYPE)
        {
            case GunType.NOMRAL:
                break;
        }   
    }
	/// <summary>
	/// Enemy shot. Missing table rows on the enemy are filled in lazily before use.
	/// </summary>
	public void AddBulletEnemy(Enemy enemy,GunType guntype,Vector3 globalpos)
	{
		if(enemy.ST_ENEMY == null){
			enemy.ST_ENEMY = st_enemyTable.getst_enemyByID((int)enemy.ENEMYTYPE);
		}
        if (enemy.ST_BULLET == null)
        {
            enemy.ST_BULLET = st_bulletTable.getst_bulletByID(enemy.ST_ENEMY.bullet);
        }

		GameObject go = Instantiate(Resources.Load("Bullet/" + enemy.ST_BULLET.prefap)) as GameObject;
        go.transform.parent = this.transform;
        go.transform.position = globalpos;
		go.transform.localScale = Vector3.one*enemy.ST_BULLET.scale;
        // Enemy bullets use tag and layer "Bullet1", kept apart from player bullets.
        go.tag = "Bullet1";
        go.layer = LayerMask.NameToLayer(go.tag);
        go.transform.localEulerAngles = enemy.calcgocbypos();
        Destroy(go, 10);
        
        Bullet b = go.GetComponent<Bullet>();
        if (b == null) b = go.AddComponent<Bullet>();

        //tinh direction
        Vector3 v = MEControl.I.transform.position - globalpos;
        v.Normalize();

        // Non-mine, so its smoke is drawn at scale 5 instead of 15.
        b.IS_MINE = false;
        b.Init(enemy.ST_ENEMY.bullet, v);

	}

    /// <summary>
    /// Rotates v_input in the XY plane by euler.z degrees; 57.2958 converts degrees to radians.
    /// The z component is dropped. For example, (1,0,0) at 90 gives about (0,1,0).
    /// </summary>
    public static Vector3 Xoay2D(Vector3 v_input,Vector3 euler){
        float rad = euler.z / 57.2958f;
        return new Vector3(v_input.x * Mathf.Cos(rad) - v_input.y * Mathf.Sin(rad),
                            v_input.x * Mathf.Sin(rad) + v_input.y * Mathf.Cos(rad));
    }
    /// <summary>
    /// tao mot quai, de xem dan do ban dau
    /// </summary>
    /// <param name="bullet"></param>
    public void AddSmoke(Bullet bullet){
        // smoke_object needs an entry for every GunType value used as an index.
        GameObject go = Instantiate(smoke_object[(int)bullet.gun_type]) as GameObject;
        go.transform.parent = this.transform;
        go.transform.localPosition = bullet.transform.localPosition;
        go.transform.localEulerAngles = bullet.transform.localEulerAngles;
        if(!bullet.IS_MINE){
        	go.transform.localScale = new Vector3(5,5,5);
        }else{
        	go.transform.localScale = new Vector3(15,15,15);
        }
        // The smoke only lasts half a second.
        Destroy(go,0.5f);
    }
}
