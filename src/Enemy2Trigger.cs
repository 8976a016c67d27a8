/*
 * Feeds the referenced Enemy2 its isjump flag from this object's trigger. Entering ground clears
 * the flag, and leaving ground sets it, so the enemy jumps on its next grounded update.
 */
using UnityEngine;

public class Enemy2Trigger : MonoBehaviour
{
    public Enemy2 enemy2;   
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            enemy2.isjump = false;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            enemy2.isjump = true;
        }
    }
}
