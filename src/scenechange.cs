using UnityEngine.SceneManagement;
using UnityEngine;

public class scenechange : MonoBehaviour {

    public string sceneName;
    public float time;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Called every frame, each call schedules another load after time seconds.
        Invoke("scene", time);
    }
    private void scene()
    {
        SceneManager.LoadScene(sceneName);
    }
}
