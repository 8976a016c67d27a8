/*
 * Enables the tank's Animator once the camera is within 1.2 units, and it stays enabled
 * afterwards. After shoot() sets isshoot, time_1 rises by 0.1 each physics step. A shell is
 * spawned on the first step of each cycle, and the cycle wraps once time_1 passes time_2, about
 * every 30 steps. Bullet hits reduce hp until the tank becomes a death effect.
 */
using UnityEngine;

public class tank : MonoBehaviour
{
    public Transform camera;
    public float time_1;

    public Transform gun;
    public GameObject pre_paodan;

    public float time_2 = 3;
    public float hp =10;
    public GameObject death;
    public Transform death_;

    public bool isshoot;
    // Start is called before the first frame update
    void Start()
    {
        isshoot = false;
    }

    void FixedUpdate()
    {
        Vector3 position = transform.position;
        if(Mathf.Abs(position.x - camera.position.x) < 1.2f)
        {
            GetComponent<Animator>().enabled = true;
            if (isshoot)
            {
                time_1 += 0.1f;
                // This matches only on the step right after a reset, because 0 plus 0.1f is
                // exactly 0.1f.
                if (time_1 == 0.1f)
                {
                    Instantiate(pre_paodan, gun.position, gun.rotation);
                }
                if (time_1 > time_2)
                {
                    time_1 = 0;
                }
            }
           
        }
        
    }
    public void shoot()
    {
        isshoot = true;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            hp -= 1;
            if(hp <= 0)
            {
                Instantiate(death, death_.position, death_.rotation);
                Destroy(gameObject);
            }
        }
    }
}
