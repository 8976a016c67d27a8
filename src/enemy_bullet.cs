/*
 * Moves an enemy bullet along its local x each frame and removes it after 1.5 s, when a
 * bullet-tagged trigger reaches it, or shortly after it touches the player.
 */
using UnityEngine;

public class enemy_bullet : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(speed, 0, 0);
        Destroy(gameObject, 1.5f);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "player")
        {
            // On the player it stops and hides at once and is removed 0.5 s later.
            Destroy(gameObject, 0.5f);
            GetComponent<SpriteRenderer>().enabled = false;
            speed = 0;
            enabled = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            Destroy(gameObject);
        }
    }
}
