using UnityEngine;

/// <summary>
/// Turns the object's z rotation so its local x axis points at the player.
/// </summary>
public class gun_stone : MonoBehaviour
{
    public GameObject player;
    public float angle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Searched every frame because the player object is replaced on respawn.
        player = GameObject.FindGameObjectWithTag("player");
        if (player == null) return;

        float x = transform.position.x - player.transform.position.x;
        float y = transform.position.y - player.transform.position.y;

        // Atan2 gives the direction from player to this object; subtracting 180 degrees flips it
        // to point toward the player.
        angle = Mathf.Atan2(y, x) * 180 / Mathf.PI - 180;

        transform.localEulerAngles = new Vector3(0, 0, angle);
    }
}
