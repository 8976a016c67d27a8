/*
 * Runs a turret whose Animator IsAttack flag is on only while the camera is within 1.5 units.
 * shoot() spawns a shell at gun, throws it up and left with velocity (-2, 2) and removes it after
 * one second. Each bullet hit removes one hp, and the turret is replaced by a death effect when hp
 * reaches exactly zero.
 */
using UnityEngine;

public class paotai : MonoBehaviour
{
    public float time_1;
    public float time_2 = 2;
    public float hp = 10;

    public GameObject paodan;
    public Transform gun;
    public Transform camera_t;
    public GameObject death;
    public Transform tran_death;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = this.transform.position;
        if(Mathf.Abs(position.x - camera_t.position.x) < 1.5f)
        {
            attack();
        }
        else
        {
            GetComponent<Animator>().SetBool("IsAttack", false);
        }
    }
    void attack()
    {
        GetComponent<Animator>().SetBool("IsAttack", true);
    }
    void shoot()
    {
        GameObject shell = Instantiate(paodan, gun.position, gun.rotation);

        shell.GetComponent<Rigidbody2D>().velocity = new Vector3(-2, 2, 0);
        Destroy(shell, 1);

    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            hp -= 1;
            if (hp == 0)
            {
                Destroy(gameObject);
                Instantiate(death, tran_death.position, tran_death.rotation);
            }
        }
    }
}
