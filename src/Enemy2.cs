/*
 * Drives a hopping enemy that walks left once the camera is within two units, and it can only be
 * hurt while in that range. Collisions decide whether it is grounded. isjump is set by an
 * Enemy2Trigger that references it, and jump() launches it when both hold. Once hp reaches zero it
 * plays a sound, spawns a death effect and destroys itself.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour
{
    private SpriteRenderer render;
    private Rigidbody2D rig;
    private Animator ani;
    private GameObject ground;
    public AudioSource deathVoice;
    public Transform camera;
    public GameObject death;
    public Transform death_position;

    public bool isjump;
    public bool isground;
    public bool ishurt;
    /// <summary>
    /// The value is negative, so Translate moves left 0.01 units per frame; without deltaTime the
    /// walking speed depends on frame rate.
    /// </summary>
    public float speed = -0.01f;
    public float hp = 2;
    // Start is called before the first frame update
    void Start()
    {

        rig = GetComponent<Rigidbody2D>();
        render = GetComponent<SpriteRenderer>();
        ani = GetComponent<Animator>();
        isjump = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = camera.position;
        if (Mathf.Abs(position.x - transform.position.x) < 2)
        {
            ishurt = true;
            run();
            jump();
        }
        else
        {
            ishurt = false;
        }
        // This runs every frame, even out of range, so a kill counted in OnTriggerEnter2D is
        // handled on the next Update.
        if(hp <= 0)
        {
            deathVoice.Play();
            Instantiate(death, death_position.position, death_position.rotation);
            Destroy(this.gameObject);
        }
    }
    void run()
    {
        transform.Translate(speed, 0, 0);
        if (isjump == false && isground)
        {
            ani.SetBool("IsRun", true);
        }
    }
    void jump()
    {
        if (isjump == true && isground)
        {

            // Horizontal velocity is zeroed here; sideways motion comes only from Translate in
            // run().
            rig.velocity = new Vector3(0, 2, 0);
        }
        if (isjump == true && isground)
        {
            ani.SetBool("IsRun", false);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        // Anything at least 0.1 above the enemy is retagged Untagged and anything lower becomes
        // ground, so only surfaces beneath count as floor. Example: with the enemy at y 1.0, a
        // platform at 1.05 becomes ground and one at 1.2 becomes Untagged.
        if (col.gameObject.tag == "ground" || col.gameObject.tag == "Untagged")
        {
            if (col.gameObject.transform.position.y >= transform.position.y + 0.1f)
            {
                col.gameObject.tag = "Untagged";
            }
            else
            {
                col.gameObject.tag = "ground";
            }
        }
        if (col.gameObject.tag == "ground" || col.gameObject.tag == "groundNoDown")
        {
            isground = true;
            ground = col.gameObject;
            isjump = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "ground" || col.gameObject.tag == "Untagged")
        {
            if (col.gameObject.transform.position.y >= transform.position.y + 0.1f)
            {
                col.gameObject.tag = "Untagged";
            }
            else
            {
                col.gameObject.tag = "ground";
            }
        }
        // Only leaving the remembered ground object clears isground, so sliding off a second
        // surface while still standing on the first keeps it grounded.
        if ((col.gameObject.tag == "ground" || col.gameObject.tag == "groundNoDown") && col.gameObject == ground)
        {
            isground = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet" && ishurt)
        {
            deathVoice.Play();
            hp -= 1;
        }
        if (col.tag == "border")
        {
            // Physics contact with the border collider is switched off, so this enemy passes
            // through it.
            Physics2D.IgnoreCollision(col.gameObject.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
        }
    }
}
