using UnityEngine;

/// <summary>
/// Detector zone for quanyecha: a bullet entering it arms the enemy's jump.
/// </summary>
public class quanyecha1 : MonoBehaviour
{
    public quanyecha quanyecha;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet")
        {
            // Both flags stay set until quanyecha lands on ground.
            quanyecha.isbullet = true;
            quanyecha.isjump = true;
        }
    }
}
