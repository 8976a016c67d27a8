/*
 * Runs level events each frame from the player's flags. While the player is in the first or second
 * area, it spawns temporary zhuankuai blocks at a cycling list of points. When isdeath is set, it
 * replaces the player with a death effect and loads changescene two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RokeManGameControll : MonoBehaviour {

    public GameObject zhuankuai;
    public GameObject player_;
    public GameObject prefab_death;
    private GameObject block;
    public Transform[] tran1;
    public Transform[] tran2;
    public RokeManControll player;

    private float t;
    private float t_1;
    private float t_2;
    public int i;
    public int i_1;
    public int i_2;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (player.Trigger_1)
        {
            Location_1();

        }
        if (player.Trigger_2)
        {
            Location_2();
        }
        // The tag lookup returns null once the player is destroyed, so the death branch runs once.
        player_ = GameObject.FindGameObjectWithTag("player");
        if (player_!=null)
        {
            if (player.isdeath)
            {
                Instantiate(prefab_death, new Vector3(player_.transform.position.x, player_.transform.position.y + 0.1f,
                player_.transform.position.z), player_.transform.rotation);
                Destroy(player_);
                Invoke("scene", 2);
            }
        }
    }

    //区域一函数效果
    private void Location_1() {
        //0.016 * 150 = 2.4； 系数与出现的转换条倍数相对
        t += Time.deltaTime;
        // One block every 3 s, each destroyed after 4 s, so at most two exist at once; points are
        // used in tran1 order and wrap back to the first. The timer advances only while the area
        // flag is set.
        if (t > 3)
        {
            block = Instantiate(this.zhuankuai, tran1[i].position, tran1[i].rotation);
            Destroy(block, 4);
            i++;
            t = 0;
        }
        if (i >= tran1.Length)
        {
            i = 0;
        }
        
    }

    //区域二函数效果
    private void Location_2()
    {
        // Same as Location_1, with its own timer and index over tran2.
        t_1 += Time.deltaTime;
        if (t_1 > 3)
        {
            block = Instantiate(this.zhuankuai, tran2[i_1].position, tran2[i_1].rotation);
            Destroy(block, 4);
            i_1++;
            t_1 = 0;
        }
        if (i_1 >= tran2.Length)
        {
            i_1 = 0;
        }
       
    }

    //切换场景
    private void scene()
    {
        SceneManager.LoadScene("changescene");
    }
}
