/*
 * While MY_BULLET has no target, the first touched object without a Soilder component supplies its
 * Enemy component, if it has one, as the homing target.
 */
using UnityEngine;

public class BulletRada : MonoBehaviour {

    public Bullet MY_BULLET;
	void Start () {
	
	}
	
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)  {
        Debug.Log(123123+" "+other.name);
        if (MY_BULLET.CURRENT_ENEMY == null)
        {
            Soilder e = other.GetComponent<Soilder>();
            if (e == null)
            {
                MY_BULLET.CURRENT_ENEMY = other.GetComponent<Enemy>();
                Debug.Log("set target");
            }
        }
    }
}
