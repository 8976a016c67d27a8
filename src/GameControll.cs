using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Respawns the player at relife while lives last, and removes a life icon on death.
/// </summary>
public class GameControll : MonoBehaviour
{
    public GameObject player;
    public GameObject player_profeb;
    public GameObject relife; 
    public Image[] L;
    public int hp;



    // Start is called before the first frame update
    void Start()
    {
        hp = 10;

    }

    // Update is called once per frame
    void Update()
    {
        if(player == null)
        {
            // Checked before decrementing, so starting from 10 allows 11 respawns and hp reaches
            // -1.
            if (hp >= 0)
            {
                hp--;

                player = Instantiate(player_profeb, relife.transform.position, relife.transform.rotation);
                // Gives each new player a rightward push of 1 unit per second.
                player.GetComponent<Rigidbody2D>().velocity = new Vector3(1.0f, 0, 0);
            }

        }
        // The last life (hp -1) has no icon; an icon already removed is skipped.
        if(hp >= 0 && L[hp] != null && player.GetComponent<PlayerControll>().isdeath)
        {
            // Indexes the icons with the current hp, so L needs at least 11 entries for indices 0
            // to 10.
            Destroy(L[hp].gameObject);
        }
    }
}
