using UnityEngine;

/// <summary>
/// Patrols along local x and turns back on touching objects tagged "Finish".
/// </summary>
public class robot : MonoBehaviour
{
    public GameObject death;
    public float hp = 10;
    public float speed = 0.005f;// 移动速度
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Per-frame movement, so speed in world units per second varies with frame rate.
        transform.Translate(speed, 0, 0);

    }
   //发生碰撞
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Finish")
        {
            // Flips direction; two Finish markers give a back-and-forth patrol.
            speed = -1 * speed;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            hp -= 1;
            if(hp <= 0)
            {
                Destroy(gameObject);
                Instantiate(death, transform.position, transform.rotation);
            }
        }
    }
}
