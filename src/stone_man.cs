/*
 * Runs an enemy that attacks in a repeating cycle while the camera is within one unit. time_1
 * rises by 0.1 each frame. IsAttack is on while time_1 is below time_2, off until it passes twice
 * time_2, and then the count restarts. shoot() spawns a bullet at gun, and bullet hits count hp
 * down to a death effect.
 */
using UnityEngine;

public class stone_man : MonoBehaviour
{
    private Animator ani;
    public Transform camera;
    public GameObject bullet;
    public Transform gun;
    public float time_1;
    public float time_2 = 5;
    public float hp = 20;
    public Transform death_;
    public GameObject death;

    // Start is called before the first frame update
    void Start()
    {
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        run();
        
    }
    void run()
    {
        Vector3 position = camera.position;
        if(Mathf.Abs(position.x - transform.position.x) < 1)
        {
            // With time_2 at 5, that is about 50 frames on and 50 off; the count pauses while the
            // camera is out of range.
            time_1 += 0.1f;
            if(time_1 < time_2)
            {
                ani.SetBool("IsAttack", true);
               
                
            }
            else
            {
                ani.SetBool("IsAttack", false);
            }
            if(time_1 > time_2 * 2)
            {
                time_1 = 0;
            }
        }
        else
        {
            ani.SetBool("IsAttack", false);
        }
        
    }
    public void shoot()
    {
        Instantiate(bullet, gun.position, gun.rotation);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            hp -= 1;
            if(hp <= 0)
            {
                Instantiate(death, death_.position, death_.rotation);
                Destroy(this.gameObject);
            }
        }
    }
}
