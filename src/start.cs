/*
 * Title screen: Space plays a sound, starts the ready sprite blinking and loads the virus scene
 * two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class start : MonoBehaviour {

    public GameObject ready;
    public AudioSource r;
    public bool isok;
    public float t;
	// Use this for initialization
	void Start () {
        isok = false;
        t = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            r.Play();
            isok = true;
            Invoke("scene", 2f);
        }
        if (isok)
        {
            shine();
        }
	}
    private void shine()
    {
        // Blinks by frame count: hidden when t % 12 is 7 to 11, so each cycle shows 7 frames and
        // hides 5.
        t++;
        if (t % 12 > 6)
        {
            ready.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            ready.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    private void scene()
    {
        SceneManager.LoadScene("virus");
    }
}
