/*
 * The shield object PlayerControll switches on during invincibility: while an enemy overlaps its
 * trigger, physics collisions between that enemy and the player are ignored, and they are restored
 * when the enemy leaves.
 */
using UnityEngine;

public class defined : MonoBehaviour {

	// Use this for initialization

	public GameObject player;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("player");
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "enemy")
		{
			Physics2D.IgnoreCollision (col.gameObject.GetComponent<Collider2D> (), player.GetComponent<Collider2D> (),true);
		}
	
	}


	void OnTriggerExit2D(Collider2D col)
	{
		if (col.tag == "enemy")
		{
			Physics2D.IgnoreCollision (col.gameObject.GetComponent<Collider2D> (), player.GetComponent<Collider2D> (),false);
		}

	}
}
