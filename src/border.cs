using UnityEngine;

public class border : MonoBehaviour {

	public Boss b;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Opens the passage by disabling this collider once the boss is dead.
		if (b.hp<=0)
		{
			GetComponent<BoxCollider2D>().enabled = false;
		}
	}
}
