/*
 * A flying enemy that each frame looks up the player by tag, descends while above y 0.3, then
 * slides horizontally toward the player's x; each bullet-tagged hit costs one of its 8 hp, and at
 * zero it leaves a death effect and is destroyed.
 */
using UnityEngine;

public class UFO : MonoBehaviour {


	public float speed_x;
	public float speed_y;

	public GameObject death;

	public AudioSource deathVoice;

	public GameObject player;

	public GameObject bullet;
	public Transform gun;

	public float hp=8;

	private void Start ()
	{
		


	}

	// Update is called once per frame
	void Update ()
	{
		player = GameObject.FindGameObjectWithTag ("player");
		// Without a tagged player the UFO stays where it is.
		if (player != null) {
			//Follow the player
			if (transform.position.y > 0.3f) {
				speed_y = -0.005f;
					speed_x = 0;
			} else if (transform.position.x < player.transform.position.x - 0.05f) {
					speed_y = 0;
				speed_x = 0.006f;
			} else if (transform.position.x > player.transform.position.x + 0.05f) {
					speed_y = 0;
				speed_x = -0.006f;


			}
			
			transform.Translate (speed_x, speed_y, 0);

		}
	}

	//Shoot
	public void shoot(){
		Instantiate(bullet, gun.position, gun.rotation);

	}



	//When attacked by a player, even blood
	void OnTriggerEnter2D (Collider2D col)	
	{
		if (col.tag == "bullet")
		{
			deathVoice.Play();
			hp -= 1;

			if (hp<=0){
				deathVoice.Play();
				Instantiate (death, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}


	}
}
