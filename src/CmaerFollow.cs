/*
 * Nudges the camera by fixed per-step amounts to keep this object in view: rightward only while
 * the Fly object reports it may move, leftward only while the player does, and downward when this
 * object drops too low.
 */
using UnityEngine;

public class CmaerFollow : MonoBehaviour
{
	public float distance = 0.85f;
	public float min;
	public float speed;
	public float speed_y;
	public GameObject camera;
	public Transform border_1;

	public RokeManControll player;

	public GameObject border;

	public Fly cam;

	public bool ismove_1;
	// Use this for initialization
	void Start () {
	}


	void FixedUpdate()
	{
		min = transform.position.x - camera.transform.position.x;



		if (min >= 0.2f)
		{
			if (cam.ismove==false)
			{
					speed = 0f;

			}
			else
			{
				speed = 0.016f;

			} 
			//camera to follow
		}
		else if (min <= -0.4f)
		{
			if (player.ismove==true)
			{
				speed = -0.016f;

			}
			else
			{
				speed = 0f;

			}
		}
		else
		{
			speed = 0f;
		}

		if (player.Trigger_2==true)
		{
			speed = 0;

		}
		


		if (transform.position.y - camera.transform.position.y < -distance)
		{
			speed_y = -0.05f;
		}
		else
		{
			speed_y = 0;

		}

		// A border collider switches on once the camera is 0.95 or more right of this object, e.g.
		// camera x 3.0 with object x 2.0.
		if (camera.transform.position.x-transform.position.x>=0.95f)
		{
			border.GetComponent<BoxCollider2D>().enabled = true;

		}
		else
		{
			border.GetComponent<BoxCollider2D>().enabled = false;

		}

		
		camera.transform.Translate(speed, speed_y, 0); 







	}



}
