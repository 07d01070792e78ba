/*
 * Drives the player's turret. Each frame it turns the object from the on-screen joystick when that
 * is in use, and otherwise from the first touch that falls outside the listed skip images. Button
 * handlers pick the gun, fire single or held shots through BulletManager, and fire rockets aimed
 * at the enemy tank most in line with the muzzle. The chosen gun sets ST_BULLET, whose interval
 * paces held fire. Ammo counts live in the shared GamePlay.STATIC_MISSION, and the text labels are
 * refreshed from them. Incoming Bullet triggers lower HEARTH, refresh the health bar and call
 * GamePlay.I.Lose once it reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
using UnityEngine.EventSystems;

public class MEControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other code can reach the active turret through it.
    /// </summary>
    public static MEControl I;
    public Vector3 ROTATION;
    private Vector3 direction;
    public GunType GUNTYPE;
    public Transform nong_sung;
    public GameObject current_gun_sprite;
    public Animator current_gun_anim;
    public st_bullet ST_BULLET; 
    public GameObject[] GUNS;
    public Text TEXT_DAN;
    public Text TEXT_TENLUA;
    private Vector2 center;
    private Vector3 center_v3;
	public int HEARTH ;
    public float HEARTH_MAX = 1000 ;    
    public Image IMAGE_HEARTH;
    private int POINT_ID = -100;
    public Image[] skipsimages;
    public Vector2[] skipsimages_min;
    public Vector2[] skipsimages_max;
    bool is_skip = false;
    void Awake()
    {
        I = this;                    
        // Health starts full here; Start then draws the bar from this value.
        HEARTH = (int)HEARTH_MAX;
    }

    // Use this for initialization
    void Start()
    {
        // ROTATION accumulates turn input and is written back whole each frame, so it must start
        // from the object's current angles.
        ROTATION = transform.localEulerAngles;
        // The screen centre is captured once, and touch aiming measures offsets from it, so a
        // later resolution change is not picked up.
        center = new Vector2(Screen.width / 2, Screen.height / 2);
        center_v3 = new Vector3(Screen.width / 2, Screen.height / 2);
        TEXT_DAN.gameObject.SetActive(false);
        TEXT_TENLUA.text = GamePlay.STATIC_MISSION.num_rocket.ToString();
        OnChangeGun(GunType.NOMRAL);
		UpdateHearth();
    }
	
	public void UpdateHearth()
	{
		// HEARTH_MAX is a float, so this divides in floating point: 250 of 1000 gives a fill of
		// 0.25.
		IMAGE_HEARTH.fillAmount = HEARTH / HEARTH_MAX;
	}
    
    public void OnUsingTouch(BaseEventData eventData)
    {
        POINT_ID = (eventData as PointerEventData).pointerId;

    }
    public void OnUnUsingTouch(BaseEventData eventData)
    {
        POINT_ID = -100;
    }

    float input_x_pre = 0;
    float input_y_pre = 0;
    float input_x_delta, input_y_delta;
    float turn_scale;
    // Update is called once per frame
    void Update()
    {        
        if (TJoyStick.IS_USING_TJOYSTICK == false)
        {
            // Touches on skip images are passed over, and the loop breaks after the first touch it
            // uses, so at most one touch steers per frame.
            foreach (Touch touch in Input.touches)
            {
                is_skip = false;
                for (int ix = 0; ix < skipsimages.Length;ix++)
                {
                    // A touch counts as on an image when it lies within that image's sizeDelta of
                    // the image's position on both axes.
                    if (touch.position.x > skipsimages[ix].rectTransform.position.x - skipsimages[ix].rectTransform.sizeDelta.x )
                    {
                        if (touch.position.x < skipsimages[ix].rectTransform.position.x + skipsimages[ix].rectTransform.sizeDelta.x)
                        {
                            if (touch.position.y > skipsimages[ix].rectTransform.position.y - skipsimages[ix].rectTransform.sizeDelta.y)
                            {
                                if (touch.position.y < skipsimages[ix].rectTransform.position.y + skipsimages[ix].rectTransform.sizeDelta.y)
                                {
                                    is_skip = true;
                                }
                            }                            
                        }
                    }
                }
                if (is_skip == true)
                {
                    continue;
                }
                // The offset from centre is divided by 300, so a touch 300 pixels right of centre
                // adds 1 degree of yaw per frame, and a touch above centre lowers the x angle.
                direction = (touch.position - center) / 300;
                ROTATION.y += direction.x;
                ROTATION.x -= direction.y;
                transform.localEulerAngles = ROTATION;
                break;
            }
        }
        else {            
            // Halving the joystick output and scaling by 1 + 3.5 * length makes turning speed grow
            // faster than the deflection. For example, an output of (2,0) gives direction (1,0)
            // and turn_scale 4.5, so yaw grows by 4.5 per frame.
            direction = TJoyStick.OUTPUT_POS / 2;
            turn_scale = 1 + Vector2.Distance(Vector2.zero, direction) * 3.5f;
            ROTATION.y += direction.x * turn_scale;
            ROTATION.x -= direction.y * turn_scale;
            transform.localEulerAngles = ROTATION;
        }

    }

    public void Shot()
    {
        // The direction passed is the muzzle's offset from the turret, not a normalised vector.
        BulletManager.I.AddBulletMe(nong_sung.transform.position - transform.position, GUNTYPE);
        current_gun_anim.Play("shot");
    }

    
    public void ShotRocket()
    {
        Vector3 vec_cannon_me = nong_sung.transform.position - transform.position;        
        // Starts above any angle the test can accept, so the first tank under the 0.5 limit
        // becomes the candidate; later tanks replace it only when their angle is smaller.
        float minn = 10000;
        float minn_ii;
        Enemy target = null;
        for (int ii = 0; ii < EnemyManager .I .LIST_TANK .Count ;ii++)
        {
            if (EnemyManager.I.LIST_TANK[ii] != null)
            {
                minn_ii = Vector3.AngleBetween(EnemyManager.I.LIST_TANK[ii].transform.localPosition, vec_cannon_me);                
                if (minn_ii < 0.5f)
                {
                    if (minn_ii < minn)
                    {
                        target = EnemyManager.I.LIST_TANK[ii];
                        minn = minn_ii;
                    }
                }
            }
        }        
        // target stays null when no tank passes the test, and the rocket is still added with that
        // null target.
        BulletManager.I.AddBulletMe(nong_sung.transform.position - transform.position, GunType.ROCKET, target );        
    }

    public void OnChangeGun(GunType guntype)
    {
        GUNTYPE = guntype;
        // All guns are hidden before the chosen one is shown; GUNS is indexed by GunType value, so
        // the chosen slot must be filled.
        for (int ii = 0; ii < GUNS.Length; ii++)
        {
            if (GUNS[ii] != null)
            {
                GUNS[ii].SetActive(false);
            }
        }
        GUNS[(int)GUNTYPE].SetActive(true);

        switch (GUNTYPE)
        {
            // The normal gun animates through current_gun_sprite rather than its GUNS entry; gun
            // types not listed here keep the previous ST_BULLET and animator.
            case GunType.NOMRAL:
                ST_BULLET = st_bulletTable.getst_bulletByID((int)GunType.NOMRAL);
                current_gun_anim = current_gun_sprite.GetComponent<Animator>();
                break;
            case GunType.DOUBLE:
                ST_BULLET = st_bulletTable.getst_bulletByID((int)GunType.DOUBLE);
                current_gun_anim = GUNS[(int)GUNTYPE].GetComponent<Animator>();
                break;
            case GunType.CANON:
                ST_BULLET = st_bulletTable.getst_bulletByID((int)GunType.CANON);
                current_gun_anim = GUNS[(int)GUNTYPE].GetComponent<Animator>();
                break;
         }

    }

    public void OnClickShot()
    {        
    }

    public void TryToShot()
    {
        if (GUNTYPE == GunType.CANON)
        {
            // Cannon shots spend mission ammo and do nothing at zero; other guns fire without a
            // count.
            if (GamePlay.STATIC_MISSION.num_canon > 0)
            {
                GamePlay.STATIC_MISSION.num_canon--;
                TEXT_DAN.text = GamePlay.STATIC_MISSION.num_canon.ToString(); 
                Shot();
            }
        }
        else
        {
            Shot();
        }
    }

    public void OnClickChangeGun()
    {        
        // Toggles between cannon and normal, so a double gun switches to the cannon.
        if (GUNTYPE == GunType.CANON)
        {
            OnChangeGun(GunType.NOMRAL);
            TEXT_DAN.gameObject.SetActive(false);
        }
        else
        {
            OnChangeGun(GunType.CANON);
            TEXT_DAN.gameObject.SetActive(true);
            TEXT_DAN.text = GamePlay.STATIC_MISSION.num_canon.ToString();
        }
    }

    
    public void OnClickRocket()
    {
        if (GamePlay.STATIC_MISSION.num_rocket > 0)
        {
            GamePlay.STATIC_MISSION.num_rocket--;
            TEXT_TENLUA.text = GamePlay.STATIC_MISSION.num_rocket.ToString(); 
            ShotRocket();
        }
    }

    IEnumerator fautoshot;


    public void OnHold()
    {
        // Any running loop is stopped first, so repeated holds do not stack auto-fire.
        if (fautoshot != null)
            StopCoroutine(fautoshot);
        fautoshot = autoshot();
        StartCoroutine(fautoshot);
    }

    public void OnUnHold()
    {
        if (fautoshot != null)
            StopCoroutine(fautoshot);
    }

    IEnumerator autoshot()
    {
        while (true)
        {
            // Fires at once, then waits the current gun's interval; the interval is read on each
            // pass, so a gun change while holding updates the rate.
            TryToShot();
            yield return new WaitForSeconds(ST_BULLET.interval);
        }
    }


    void OnCollisionEnter(Collision other)
    {
        Debug.Log(string.Empty);
    }

    void OnTriggerEnter(Collider other)
    {
        Bullet bullet = other.GetComponent<Bullet>();
        if (bullet != null)
        {
            HEARTH -= bullet.ST_BULLET.dame;
			UpdateHearth();
            // Lose is called on every hit that leaves HEARTH at or below zero.
            if (HEARTH <= 0)
            { // lose the game;
                GamePlay.I.Lose();
            }
            // Bullets with ids 6 and 7 play their own hit effect; all others play a random
            // ricochet sound.
            if (bullet.ST_BULLET .id == 6 || bullet.ST_BULLET .id == 7 )
                GameSoundEffect.I.PlayEffect(bullet.ST_BULLET.fx_hit_me );
            else
                STSound.Instance.PlayList_Ricocht__random(-1,1,1,1,1 );
        }

    }



    public void OnClickRate()
    {
        TI.ClickRate();
    }

    public void OnClickFace()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
    }

    public void OnClickALNELIN()
    { 
        Application.OpenURL("http://www.studio.example");
    }
 
}
