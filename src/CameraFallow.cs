/*
 * Scrolls the camera right while ismove is true and the player is alive. Each physics step it
 * moves 0.01 units, but only when the player is at least 0.15 units ahead. It shows the border
 * object while the camera is 0.9 or more units ahead of the player. Touching a trigger tagged
 * border stops scrolling until ismove is set again, as Boss does on death.
 */
using UnityEngine;

public class CameraFallow : MonoBehaviour
{
    public float min;
    public float speed;

    public GameObject player;
    public GameObject border;

    public bool ismove;
    // Start is called before the first frame update
    void Start()
    {
        ismove = true;
    }

    void FixedUpdate()
    {

        if (ismove)
        {
            if (player == null)
            {
                // The player is searched for again after it is destroyed and GameControll spawns a
                // new one.
                player = GameObject.FindGameObjectWithTag("player");
            }
            if (player != null)
            {
                if (!player.GetComponent<PlayerControll>().isdeath)
                {
                    min = player.transform.position.x - transform.position.x;
                    if (min >= 0.15f)
                    {
                        speed = 0.01f;
                    }
                    else
                    {
                        speed = 0;
                    }
                    Vector3 position = this.transform.position;
                    if(position.x - player.transform.position.x >= 0.9f)
                    {
                        border.SetActive(true);
                    }
                    else
                    {
                        border.SetActive(false);
                    }
                    this.transform.Translate(speed, 0, 0);
                }
            }
            
        }


    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "border")
        {
            ismove = false;
        }
    }

}
