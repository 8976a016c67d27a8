/*
 * Update sets speed to -0.05 while the camera is within 1.2 units horizontally and 1 unit
 * vertically, and to 0 otherwise. The public run() applies that speed as a leftward step, so the
 * robot moves only when run() is invoked. Each bullet hit costs one hp, and at zero it is replaced
 * by a death effect at death_.
 */
using UnityEngine;

public class robot_big : MonoBehaviour
{
    public float speed;
    public Transform camera;
    public Transform death_;
    public float hp = 15;
    public GameObject death;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 position = camera.position;

        if(Mathf.Abs(position.x - transform.position.x) < 1.2f && Mathf.Abs(position.y - transform.position.y) < 1)
        {
            speed = -0.05f;
        }
        else
        {
            speed = 0;
        }
    }
    public void run()
    {
        transform.Translate(speed, 0, 0);

    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            hp -= 1;
            if(hp <= 0)
            {
                Instantiate(death, death_.position, death_.rotation);
                Destroy(gameObject);
            }
        }
    }
}
