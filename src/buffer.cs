/*
 * A target that only counts player bullets while the camera is within 1.1 units of it
 * horizontally; a hit while ishurt is set destroys it at once, leaving a death effect and
 * launching a buffer_1 item upward at 2 units per second, and any other counted hit just plays the
 * sound.
 */
using UnityEngine;

public class buffer : MonoBehaviour
{

	public AudioSource deathVoice;


	public GameObject death;

	public Transform death_position;

	public GameObject buffer_1;

	public bool ishurt;

	public bool start;

	public Transform camera;


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (Mathf.Abs(camera.position.x - transform.position.x) < 1.1f)
		{
			start = true;
		}
		else
		{
			start = false;
		}

	}



	//When attacked by a player, even blood
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "bullet" && start )
		{
			if (ishurt)
			{
				Instantiate(death, death_position.position, death_position.rotation);
				GameObject item = Instantiate(buffer_1, death_position.position, death_position.rotation);
				item.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 2);
				Destroy(gameObject);
			}
			else
			{
				deathVoice.Play();
			}

		}

	}


	void open()
	{
		ishurt = true;
	}

	void close()
	{
		ishurt = false;
	}
}
