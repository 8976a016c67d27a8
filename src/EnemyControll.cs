/*
 * Runs a stationary shooter that acts only while the camera is within two units. Attack drives a
 * three-second cycle: in the second half isattack is on and shots are fired, and in the first half
 * the attack animation is off. Hits from bullet cost 1 hp and hits from bullet_no cost 0.5. At
 * zero hp the enemy is replaced by a death effect at tran_death.
 */
using UnityEngine;

public class EnemyControll : MonoBehaviour
{
    public Animator ani;
    public SpriteRenderer render;

    public Transform camera_t;
    public GameObject bullet;
    public Transform gun;
    public GameObject death;
    public Transform tran_death;

    public bool isjump;
    public bool isgojump;
    public bool isground;
    public bool isattack;

    public float hp = 20;
    public float speed;
    public float time;
    public float time_bullet;

    // Start is called before the first frame update
    void Start()
    {
        isgojump = false;
        isjump = false;
        isground = true;

        ani = GetComponent<Animator>();
        render = GetComponent<SpriteRenderer>();

    }

    void FixedUpdate()
    {
        Vector3 position = this.transform.position;
        if(Mathf.Abs(position.x - camera_t.position.x) < 2)
        {
            Attack();
        }
    }
    void Attack()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so time counts seconds
        // spent in range.
        time += Time.deltaTime;
        if(time > 1.5)
        {
            isattack = true;
        }
        else
        {
            isattack = false;
        }
        if(time > 3)
        {
            time = 0;
        }
        
        if(isattack)
        {
            // This counts physics steps, not seconds. At 0.1 per step a shot fires after about 20
            // steps, for example roughly every 0.4 s with a 0.02 s timestep.
            time_bullet += 0.1f;

            if(time_bullet >= 2)
            {
                Instantiate(bullet, gun.position, gun.rotation);
                ani.SetBool("IsAttack", true);
                time_bullet = 0;
            }
        }
        else
        {
            ani.SetBool("IsAttack", false);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            hp--;
            if (hp <= 0)
            {
                Destroy(gameObject);
                Instantiate(death, tran_death.position, tran_death.rotation);
            }
        }
        if(col.tag == "bullet_no")
        {
            hp -= 0.5f;
            if (hp <= 0)
            {
                Destroy(gameObject);
                Instantiate(death, tran_death.position, tran_death.rotation);
            }
        }
    }
}
