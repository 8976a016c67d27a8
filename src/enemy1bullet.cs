using UnityEngine;

public class enemy1bullet : MonoBehaviour
{

	public float speed;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

		transform.Translate(speed, 0, 0);
		// Schedules removal 1.5 s after the first frame.
		Destroy(gameObject, 1.5f);
	}




	void OnTriggerEnter2D(Collider2D col)
	{

		if (col.tag == "player")
		{
			GetComponent<Animator>().SetBool("IsDestory", true);
			Destroy(gameObject, 1f);
			// Stops in place while the hit animation plays for the last second.
			speed = 0;
		}

	}
}
