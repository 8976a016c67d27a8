using UnityEngine;

/// <summary>
/// Removes the effect it sits on 2 seconds after its first frame.
/// </summary>
public class death : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Re-issued every frame; each call schedules its own destroy, and the earliest one fires.
        Destroy(gameObject, 2);
    }
}
