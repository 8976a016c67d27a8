/*
 * Controls a melee enemy that activates when the camera is within 1.2 units. In range, each
 * physics step it walks toward the player, may jump, and updates its attack animation. When a
 * bullet enters quanyecha1's trigger, that script sets isbullet and isjump, and landing clears
 * both. While in this alerted state it leaps toward a distant player, and bullets do only 0.1
 * damage when the player is close.
 */
using UnityEngine;

public class quanyecha : MonoBehaviour
{
    public Transform camera;
    public GameObject player;
    private GameObject ground;

    public Animator ani;
    public Rigidbody2D rig;
    public SpriteRenderer render;

    // 速度
    public float speed;
    public float jumpforce;
    public bool isstart;
    public bool isrun;
    public bool isbullet;
    public bool isjump;
    public bool isattack;
    public bool isground;

    public float hp = 30;
    public GameObject death;
    public Transform death_;

    // Start is called before the first frame update
    void Start()
    {
        


        ani = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();
        render = GetComponent<SpriteRenderer>();
        isrun = false;
        isbullet = false;
    }
    void FixedUpdate()
    {
        // The player is looked up by tag every step so a respawned player is found; if there is no
        // player, the whole update is skipped.
        player = GameObject.FindGameObjectWithTag("player");
        if (player == null) return;
        Vector3 position = camera.position; 
        if (Mathf.Abs(position.x - transform.position.x) < 1.2f)
        {
            isstart = true;
            run();
            jump();
            attack();
        }
        else
        {
            isstart = false;
        }
    }
    void run()
    {
        // It stops walking inside the same 0.4-unit band either side that turns attack on.
        if(player.transform.position.x > transform.position.x - 0.4f && player.transform.position.x < transform.position.x + 0.4f)
        {
            isrun = false;
        }
        else
        {
            isrun = true;
        }

        if (isrun)
        {
            if (player.transform.position.x < transform.position.x)//小于
            {
                speed = -0.008f;
                // jumpforce takes the walking direction's sign, so a later leap carries the enemy
                // toward the player at 0.5 horizontally.
                jumpforce = -0.5f;
                render.flipX = true;
                ani.SetBool("IsWalk", true);
            }
            else
            {
                speed = 0.008f;
                jumpforce = 0.5f;
                render.flipX = false;
                ani.SetBool("IsWalk", true);
            }
        }
        else
        {
            speed = 0;
            ani.SetBool("IsWalk", false);
        }
        // flipX only mirrors the sprite; the sign of speed alone decides which way Translate
        // moves.
        transform.Translate(speed, 0, 0);
    }
    void jump()
    {
        if(isjump && isground && isbullet)
        {
            // The leap happens only when the player is at least 0.4 units away, so the enemy does
            // not jump over a player it is already attacking.
            if(Mathf.Abs(player.transform.position.x - transform.position.x) >= 0.4f)
            {
                rig.velocity = new Vector2(jumpforce, 3);
            }
        }
        if(!isground)
        {
            ani.SetBool("IsJump", true);
        }
        else
        {
            ani.SetBool("IsJump", false);
        }
    }
    void attack()
    {
        if(player.transform.position.x > transform.position.x - 0.4f && player.transform.position.x < transform.position.x + 0.4f)
        {
            isattack = true;
        }
        else
        {
            isattack = false;
        }

        if (isattack)
        {
            ani.SetBool("IsAttack", true);
            if(isbullet)
            {
                // Blend selects the attack variant. Example: when alerted with the player 0.3
                // units away the distance is under 0.45, so Blend is 0; when not alerted it is
                // always 1.
                if(Mathf.Abs(player.transform.position.x - transform.position.x) < 0.45f)
                {
                    ani.SetFloat("Blend", 0);
                }
                else
                {
                    ani.SetFloat("Blend", 1);
                }
            }
            else
            {
                ani.SetFloat("Blend", 1);
            }
        }
        else
        {
            ani.SetBool("IsAttack", false);
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Objects no more than 0.08 above the enemy become ground and higher ones Untagged, so
        // walls and ceilings do not count as landing. Example: with the enemy at y 0, an object at
        // 0.05 becomes ground.
        if (coll.gameObject.tag == "ground" || coll.gameObject.tag == "Untagged")
        {
            if (coll.gameObject.transform.position.y <= transform.position.y + 0.08f)
            {
                coll.gameObject.tag = "ground";
            }
            else
            {
                coll.gameObject.tag = "Untagged";
            }
        }
        if (coll.gameObject.tag == "ground")
        {
            isground = true;
            ground = coll.gameObject;
            isjump = false;
            // Landing ends the alerted state, so another bullet must reach quanyecha1's trigger
            // before the next leap.
            isbullet = false;
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
        // Only leaving the object last landed on clears isground.
        if (coll.gameObject.tag == "ground" && coll.gameObject == ground)
        {
            isground = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            if(isbullet )
            {
                // When alerted with the player within 0.4 units, a bullet costs only 0.1 hp, so
                // the 30 starting hp takes about 300 such hits instead of 30.
                if(Mathf.Abs(player.transform.position.x - transform.position.x) < 0.4f)
                {
                    hp -= 0.1f;
                }
                else
                {
                    hp -= 1;
                }
            }
            else
            {
                hp -= 1;
            }

            if(hp <= 0)
            {
                Instantiate(death, death_.position, death_.rotation);
                Destroy(gameObject);
            }
        }
    }
}
