/*
 * Moves a player bullet along its local x by speed every frame, removing it after 1.5 s or when it
 * hits something.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

    public float speed;
    public AudioSource destory;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(speed, 0, 0);
        Destroy(gameObject, 1.5f);
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        // On a hit the bullet stops moving, stops colliding and is hidden, but its object stays
        // for 1 s while the hit sound plays.
        if (col.tag == "enemy" || col.tag=="Untagged" || col.tag=="ground" || col.tag=="Finish")
        {
            destory.Play();
            destory.volume = 1;
            enabled = false;
            Destroy(gameObject, 1f);
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
        }
        if (col.tag == "wall")
        {
            Destroy(gameObject);
        }
        // Retagged as bullet_no, it no longer matches the bullet tag that enemy_bullet and
        // xiaofeiji check, so it neither cancels enemy shots nor damages xiaofeiji.
        if (col.tag=="defined")
        {
            tag = "bullet_no";
            destory.Play();
            destory.volume = 0.5f;
        }
    }
}
