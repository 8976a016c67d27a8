/*
 * While an enemy overlaps this trigger, collisions between that enemy and the player's collider
 * are switched off, and they are switched back on when it leaves.
 */
using UnityEngine;

public class wudi : MonoBehaviour {

    public GameObject player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            // With the collision ignored, the player gets no collision callbacks from that enemy.
            Physics2D.IgnoreCollision(col.gameObject.GetComponent<Collider2D>(), player.GetComponent<Collider2D>(), true);
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            Physics2D.IgnoreCollision(col.gameObject.GetComponent<Collider2D>(), player.GetComponent<Collider2D>(), false);
        }
    }
}
