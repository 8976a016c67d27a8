/*
 * Plays the door's open animation when a player or wudi-tagged collider enters the trigger from
 * the door's left, and clears IsOpen when one leaves from any side.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public AudioSource door;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag=="player"||col.gameObject.tag=="wudi")
		{
			// A collider at or right of the door's x does not open it.
			if (transform.position.x>col.transform.position.x)
			{
				GetComponent<Animator> ().enabled = true;
				GetComponent<Animator> ().SetBool ("IsOpen", true);

			}

		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag=="player"||col.gameObject.tag=="wudi")
		{
			GetComponent<Animator> ().SetBool ("IsOpen", false);
		}
	}

	public void play(){
		door.Play ();
	}
	public void stop(){
		door.Stop ();
	}
}
