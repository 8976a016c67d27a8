using UnityEngine;

public class enemy : MonoBehaviour
{

	public GameObject bullet_enemy;
	public Transform gun;
	public Transform camera;
	
	public float hp = 5;
	public GameObject death;

	public Transform death_position;

	public AudioSource deathVoice;

	public bool ishurt;
	// Use this for initialization




	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (hp <= 0)
		{

			Instantiate(death, death_position.position, death_position.rotation);
			Destroy(gameObject);


		}
	}



	public void shoot()
	{
		// ishurt changes only when shoot is called: vulnerable while within 1.2 of the camera, and
		// firing only then.
		if (Mathf.Abs(camera.position.x - transform.position.x) < 1.2f)
		{
			ishurt = true;
			Instantiate(bullet_enemy, gun.position, gun.rotation);
		} else {
			ishurt = false;
		}
	}

	//When attacked by a player, even blood
	void OnTriggerEnter2D(Collider2D col)
	{
		// Bullets damage only while ishurt is set, so the enemy cannot be hurt when off screen.
		if (col.tag == "bullet" && ishurt)
		{

           deathVoice.Play();
           hp -= 1;


			}


	}
}
