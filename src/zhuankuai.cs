using UnityEngine;

/// <summary>
/// Animation events call these to switch a block between solid and passable.
/// </summary>
public class zhuankuai : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

    }

    //使转换块成为碰撞体
    public void toBox()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    //使转换块成为触发器。不与人物大体碰撞（精灵攻击可以触发转换）
    public void toNoBox()
    {
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
