using UnityEngine;

/// <summary>
/// Projectile moving along local x per frame with a 3-second lifetime; it bursts only on colliding
/// with the player.
/// </summary>
public class stone_bullet : MonoBehaviour
{
    public GameObject death;

    public float speed = 0.03f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(speed, 0, 0);
        // Re-scheduled every frame; the first call's 3-second timer is what removes it.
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
}
