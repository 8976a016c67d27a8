/*
 * Runs a boss that wakes only while the camera is within one unit of it horizontally. Each frame
 * in range it enables its Animator, accepts bullet damage and sets IsLife from hp. At zero hp it
 * plays both sounds, disables its box collider, sets ismove on the referenced CameraFallow so
 * scrolling resumes, and is destroyed five seconds later. gun_ fires a bullet from gun, and U
 * spawns a UFO.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public Transform camera;
    public Transform gun;
    public CameraFallow c;
    public GameObject UFO;
    public GameObject bullet;
    public GameObject ufo;
    public Animator ani;
    public bool ishurt;
    public AudioSource deathVoice;
    public AudioSource baozha;

    public float hp = 30;

    public float time_1;
    public float time_2;
    public float time_3;

    void Start()
    {
        ani = GetComponent<Animator>();
        time_1 = 0;
        time_2 = 0;
        time_3 = 0;
    }

    void Update()
    {
        Vector3 position = camera.position;
        if(Mathf.Abs(position.x - transform.position.x) < 1)
        {
            ani.enabled = true;
            ishurt = true;
            boss_();
        }
        else
        {
            ishurt = false;
        }
    }
    void boss_()
    {
        if(hp > 0)
        {
            ani.SetBool("IsLife", true);
        }
        else
        {
            ani.SetBool("IsLife", false);
        }
    }
    public void gun_()
    {
        Instantiate(bullet, gun.position, gun.rotation);
    }
    public void U()
    {
        // A destroyed Unity object compares equal to null, so a new UFO is spawned only once the
        // previous one is gone.
        if(ufo == null)
        {
            ufo = Instantiate(UFO, transform.position, transform.rotation);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet" && ishurt)
        {
            deathVoice.Play();
            hp -= 1;
            if(hp <= 0)
            {
                c.ismove = true;
                baozha.Play();
                GetComponent<BoxCollider2D>().enabled = false;
                Destroy(gameObject, 5);
            }
        }
    }

  
}
