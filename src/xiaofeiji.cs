/*
 * An enemy that bobs vertically between heights 4.5 and 5 while the camera is within 1.5 units
 * horizontally, and that is destroyed with a death effect after enough bullet hits.
 */
using UnityEngine;

public class xiaofeiji : MonoBehaviour {

    public float speed;
    public Transform camera;
    public GameObject death;
    public Transform tran_death;
    public float s=0.01f;
    public float hp=10;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 pos_ = camera.transform.position;
        if (Mathf.Abs(pos_.x - transform.position.x) < 1.5)
        {
            Vector3 pos = transform.position;
            // Direction flips only at the bounds: at or below 4.5 it moves up by s, at or above 5
            // it moves down by s, and in between it keeps its last direction.
            if (pos.y <= 4.5)
            {
                speed = s;
            }
            if (transform.position.y >= 5)
            {
                speed = -s;
            }
            transform.Translate(0, speed, 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            hp--;
            // With hp at 10, the tenth bullet-tagged hit removes it and spawns death at
            // tran_death; only an exact zero triggers this.
            if (hp == 0)
            {
                Destroy(gameObject);
                Instantiate(death, tran_death.position, tran_death.rotation);
            }
        }
    }
}
