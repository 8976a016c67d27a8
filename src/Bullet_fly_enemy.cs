using UnityEngine;

public class Bullet_fly_enemy : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(speed, 0, 0);
		// Short-lived: removed 0.5 s after the first frame.
		Destroy(gameObject, 0.5f);
	}
}
