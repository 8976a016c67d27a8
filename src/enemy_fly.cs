/*
 * Patrols an enemy back and forth and fires pairs of bullets, timing both by counting fixed steps
 * rather than seconds.
 */
using UnityEngine;

public class enemy_fly : MonoBehaviour {

    public float speed_;
    public float time;
    public float time_;
    public float bullet_time;
    public GameObject bullet;
    public Transform tran1;
    public Transform tran2;

    
	// Use this for initialization
	void Start () {
		
	}

    private void FixedUpdate()
    {
        // time_ grows by 0.5 per step. With time set to 10, the enemy moves by -speed_ for steps 1
        // to 20 and by +speed_ for steps 21 to 40, then the cycle restarts.
        time_ += 0.5f;
        bullet_time += 0.1f;
        if (time_ > time)
        {
            transform.Translate(speed_,0,0);
        }else
        {
            transform.Translate(-speed_, 0, 0);
        }
        if(time_>=time*2)
        {
            time_ = 0;
        }
        // bullet_time grows by 0.1 per step, so a pair of bullets leaves tran1 and tran2 about
        // every 200 fixed steps.
        if (bullet_time >= 20)
        {
             Instantiate(bullet, tran1.position, tran1.rotation);
            Instantiate(bullet, tran2.position, tran2.rotation);
                bullet_time = 0;
        }
    }
}
