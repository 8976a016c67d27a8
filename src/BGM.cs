using UnityEngine;
using UnityEngine.SceneManagement;

public class BGM : MonoBehaviour {
	public AudioSource bgm1;
	public AudioSource bgm2;
	public AudioSource bgm3;

	public quanyecha boss;

	// Use this for initialization
	void Start () {
		
		bgm1.enabled = true;
		bgm2.enabled = false;
		bgm3.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Boss music plays only while the boss has started and is alive.
		if (boss.isstart&&boss.hp>0)
		{
			bgm1.enabled = false;
			bgm2.enabled = true;
		}
		// Once bgm3 is on, the success scene is already on its way.
		if (boss.hp<=0 && !bgm3.enabled)
		{
			bgm2.enabled = false;
			bgm3.enabled = true;
			// The success scene loads 5 s after the boss reaches zero hp.
			Invoke ("scene",5);

		}

	}

	void scene(){
		SceneManager.LoadScene ("success");
	}
}
