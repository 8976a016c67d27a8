/*
 * A pickup that passes through enemies and, on touching the player, hides its sprite, stops
 * colliding with the player, plays its sound and removes itself two seconds later.
 */
using UnityEngine;

public class buffer_ : MonoBehaviour {

	public AudioSource d;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag=="enemy")
		{
			Physics2D.IgnoreCollision (GetComponent<Collider2D> (), col.gameObject.GetComponent<Collider2D> (),true);
			return;
		}
		if (col.gameObject.tag=="player")
		{
			GetComponent<SpriteRenderer> ().enabled = false;
			Physics2D.IgnoreCollision (GetComponent<Collider2D> (), col.gameObject.GetComponent<Collider2D> (),true);
			Destroy (gameObject,2);
			d.Play ();
		}
	}
}
