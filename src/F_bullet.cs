using UnityEngine;

/// <summary>
/// Player shot: moves along local x per frame, lives 1.5 seconds and plays a hit animation on
/// enemies.
/// </summary>
public class F_bullet : MonoBehaviour
{

    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(speed, 0, 0);
        Destroy(gameObject, 1.5f);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "enemy" || col.tag == "bufferBox")
        {
            GetComponent<Animator>().SetBool("IsDestory", true);
            // Stops and lingers 1 second for the animation; the 1.5-second timer set every frame
            // keeps being rescheduled, so the earliest one wins.
            Destroy(gameObject, 1);
            speed = 0;
        }
        if(col.tag == "wall")
        {
            Destroy(gameObject);
        }
    }
    
}
