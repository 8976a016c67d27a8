using UnityEngine;

public class Fly : MonoBehaviour
{
	public bool ismove;
	// Use this for initialization
	void Start()
	{

		ismove = true;

	}

	// Update is called once per frame
	void Update()
	{

	}


	/// <summary>
	/// Touching a camera-tagged object halts scrolling. Leaving it lets CmaerFollow scroll again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "camera")
		{
			ismove = false;


		}



	}



	void OnTriggerExit2D(Collider2D col)
	{
		if (col.tag == "camera")
		{
			ismove = true;


		}
	}
}
