/*
 * An enemy that wakes once the camera comes within 1.1 units horizontally, starting its IsDown
 * animation and from then on losing one of its 10 hp per bullet; Update removes it with a sound
 * and death effect once hp reaches zero.
 */
using UnityEngine;

public class enemy5 : MonoBehaviour {

	public Animator ani;

	public Transform camera;

	public Transform gun;

	public GameObject bullet;

	public AudioSource deathVoice;

	public bool ishurt;

	public GameObject death;

	public Transform death_position;

	public float hp=10;

	// Use this for initialization
	void Start () {
		ani = GetComponent<Animator> ();
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Mathf.Abs(camera.position.x - transform.position.x) < 1.1f)
		{
			ani.enabled=true;
			ani.SetBool ("IsDown", true);
			ishurt = true;

		} 

		if (hp<=0){
			deathVoice.Play ();
			Instantiate(death, death_position.position, death_position.rotation);
			Destroy(gameObject);
		}
		
	}

	void tank()
	{

		Instantiate (bullet, gun.position, gun.rotation);

	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "bullet" && ishurt)
		{

			deathVoice.Play();
			hp -= 1;


		}


	}
}
