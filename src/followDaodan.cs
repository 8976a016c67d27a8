/*
 * Moves a projectile by speed_x and speed_y every physics step, and it takes five bullet hits to
 * shoot down. It is replaced by a death effect when shot down or when it collides with the player.
 * Otherwise it is removed three seconds after its first physics step.
 */
using UnityEngine;

public class followDaodan : MonoBehaviour
{
    public float speed_x;
    public float speed_y;
    public GameObject death;
    public float hp = 5;
    // Start is called before the first frame update
    void Start()
    {
        
    }

     void FixedUpdate()
    {
        transform.Translate(speed_x, speed_y, 0);
        if(hp <= 0)
        {
            Destroy(gameObject);
            Instantiate(death, transform.position, transform.rotation);
        }
        Destroy(gameObject, 3);
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "player")
        {
            Instantiate(death, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            hp -= 1;
        }
    }
}
