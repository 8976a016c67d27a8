/*
 * Drives the player character: each physics step runs invincibility, walking, the fire counter and
 * any shot, animator parameters and death in that order, while jumping runs every frame in Update.
 * Collision callbacks keep ground pointing at the last platform touched, retag platforms by height
 * and flag death on enemy contact; player_death acts on that flag once, reading hp from the
 * GameControll on the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControll : MonoBehaviour

{

	//Determine whether the player is running or jumping and attacking
	bool isrun;
	public bool isjump;
	bool isground;
	bool isattack;
	bool isup;
	bool isdown;
	bool ishigher;
	/// <summary>
	/// Set by enemy or Finish contact; player_death consumes it once, since it also clears islife.
	/// </summary>
	public bool isdeath;
	bool isdrop;
	bool islife;
	/// <summary>
	/// True while invincibility time remains; enemy contact does not kill while it is set.
	/// </summary>
	public bool isdefined;

	float force_jump;
	float time_bullet;
    float time_;
	float speed_run;
	float forceDeath;
	float forceDeathJump;

	public float jump_position;
	public float invincible_time;
	public float shineTime;


	SpriteRenderer render;
	Rigidbody2D rig;
	Animator ani;
	/// <summary>
	/// Last platform touched; its collision with the player is suspended to drop through it and
	/// restored on the next ground contact.
	/// </summary>
	GameObject ground;
	public GameObject enemy;

	public GameObject bullet;
	public Transform gun_left;
	public Transform gun_right;
	public Transform gun_left_down;
	public Transform gun_right_down;
	public Transform gun_left_up;
	public Transform gun_right_up;
	public Transform gun_down_left;
	public Transform gun_up_left;
	public Transform gun_down_right;
	public Transform gun_up_right;
	public Transform gun_jump_down;

	public GameObject defined;
	public AudioSource death;
	public AudioSource groundVoice;

    /// <summary>
    /// h is the peak height of the jump arc above jump_position, and w is the time_jump value where
    /// the arc returns to its start height.
    /// </summary>
    public float h;
    public float time_jump;
    private const int w = 2;

	public GameObject g;
	// Use this for initialization
	void Start()
	{
		g=GameObject.FindGameObjectWithTag ("MainCamera");
		isdeath = false;
		isjump = false;
		islife = true;
		isdefined = true;

		invincible_time = 2f;
		force_jump = 3;
		time_bullet = 0;
        time_ = 0.75f;
		shineTime = 0;
		enemy = null;

		rig = GetComponent<Rigidbody2D>();
		render = GetComponent<SpriteRenderer>();
		ani = GetComponent<Animator>();
	}



	void FixedUpdate()
	{
		if (islife)
		{

			player_invincible();
			player_run();
			player_attack();

            // Fires only on a step where time_bullet is exactly 0.1f. Only player_attack adds to it,
            // once a step while J is held, so the frame rate can't skip a shot; both reset it to zero
            // otherwise, and past time_ it wraps: a shot every 8 steps.
            if (time_bullet == 0.1f)
            {
                player_shoot();
			}
			player_animator();
			player_death();



		}


	}

	void Update()
	{
		// The main camera is looked up again each frame; player_death reads GameControll hp from
		// it.
		g=GameObject.FindGameObjectWithTag ("MainCamera");
		if (islife)
		{

			player_jump();
		}

        if (!Input.GetKey(KeyCode.J))
        {
            time_bullet = 0;
        }
        if (time_bullet > time_)
        {
            time_bullet = 0;
        }




	}


	/// <summary>
	/// Player control forward and backward
	/// </summary>
	void player_run()
	{
		// Movement is a raw Translate of 0.01 units per physics step, outside the rigidbody; A
		// wins over D when both are held.
		if (Input.GetKey(KeyCode.A))
		{
			isrun = true;
			render.flipX = true;
			speed_run = -0.01f;
		}
		else if (Input.GetKey(KeyCode.D))
		{
			isrun = true;
			render.flipX = false;
			speed_run = 0.01f;
		}
		else
		{
			speed_run = 0f;
			isrun = false;

		}
		if (Input.GetKey(KeyCode.W))
		{
			isup = true;
			isdown = false;
		}
		else if (Input.GetKey(KeyCode.S))
		{
			isdown = true;
			isup = false;
		}
		else	
		{
			isup = false;
			isdown = false;
		}

		transform.Translate(speed_run, 0, 0);
	}

    void player_jump(){
        if (Input.GetKey(KeyCode.K) && isground)  //到地面後
        {
		// Holding S with K on a platform not tagged groundNoDown drops through it instead of
		// jumping, by ignoring collision with ground until the next landing restores it.
		if (Input.GetKey(KeyCode.S) && ground != null && !isjump && ground!=null && ground.tag!="groundNoDown")
            { 
                isdrop = true;

                Physics2D.IgnoreCollision(ground.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
            }
            else 
			{
			 
				isjump = true;
			// jump_position is re-read every frame K is held while isground is still true.
			jump_position = transform.position.y;
			} 
        }

        if (isjump)
        {

			// time_jump rises 2.5 per second, so the arc peaks at 0.4 seconds and is back at its
			// start height at 0.8.
			time_jump+=Time.deltaTime*2.5f;

		
	float x = time_jump;
	// Mathf.Pow(1,w) is 1, so y = jump_position + h*x*(2-x); with h 0.5 and x 1, y is 0.5 above
	// the start, and past x 2 it keeps falling until a landing clears isjump.
	float y = -(x-w)*x*(h/Mathf.Pow(1,w))+jump_position;
	Debug.Log (x+"///"+y);

	transform.position = new Vector3 (transform.position.x, y, transform.position.z);
         } 
        else  
        {
		time_jump=0;
        }
    }








	/// <summary>
	/// The player's projectile procedure
	/// </summary>
	void player_attack()
	{
		if (Input.GetKey(KeyCode.J))
		{
			isattack = true;
			time_bullet += 0.1f;
		}
		else

		{
			time_bullet = 0;
			isattack = false;
		}


	}


	/// <summary>
	/// The player loses blood when it touches an object
	/// </summary>
	void player_death()
	{


		if (isdeath && islife)
		{
			render.enabled = true;
			rig.velocity = new Vector3(forceDeath, 2, 0);
			// Collision with the killer is switched off so the knockback is not blocked by it.
			Physics2D.IgnoreCollision(enemy.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
			islife = false;

			death.Play();
			// A GameControll hp above -1 only removes this player after 2 seconds; otherwise the
			// death scene loads after 3.
			if (g.GetComponent<GameControll> ().hp > -1) {
				Destroy (gameObject, 2f);
			}
			else{
				Invoke("scene",3);
			}
		}
	}

	/// <summary>
	/// Player's animation
	/// </summary>
	void player_animator()
	{
		//skating
		if (isrun == true)
		{
			ani.SetBool("IsRun", true);
		}
		else
		{
			ani.SetBool("IsRun", false);
		}


		//Up run
		if (isrun == true && isup == true)
		{
			// run is 1 for running up, -1 running down, 2 running while shooting level, 0
			// otherwise.
			ani.SetFloat("run", 1);
		}
		else if (isrun == true && isdown == true)
		{
			ani.SetFloat("run", -1);
		}
		else if (isrun == true && isattack == true && isdown == false && isup == false)
		{
			ani.SetFloat("run", 2);
		}
		else
		{
			ani.SetFloat("run", 0);
		}


		if (isground == false)
		{
			ani.SetBool("IsJump", true);

		}
		else
		{
			ani.SetBool("IsJump", false);

		}
		// jump is 0 while rising from a K jump and 1 when airborne otherwise, such as after a drop
		// or walking off an edge.
		if (isground == false)
		{
			if (isjump)
			{
				ani.SetFloat("jump", 0);
			}
			else
			{
				ani.SetFloat("jump", 1);

			}
		}




		if (isattack == true && isrun == false && isdown == false)
		{
			ani.SetBool("IsAttack", true);
		}
		else
		{
			ani.SetBool("IsAttack", false);
		}

		if (isdown == true)
		{
			ani.SetFloat("idol", -1);
		}
		else if (isup == true)
		{
			ani.SetFloat("idol", 0);
		}
		else
		{
			ani.SetFloat("idol", 1);
		}


		if (isrun == false)
		{
			if (isup == true && isattack == true)
			{
				ani.SetFloat("attack", 1);
			}
			else
			{
				ani.SetFloat("attack", 0);
			}
		}

		if (isdeath)
		{
			ani.SetBool("IsDeath", true);
		}

	}


	/// <summary>
	/// Player's gun
	/// </summary>
	void player_shoot()
	{
		// The muzzle is picked by pose: flipX true means facing left, then up or down with running
		// or standing; facing left, S held, standing uses gun_down_left.
		if (isattack)
		{

			if (isdown == true && isjump == true && isrun==false)
			{
				Instantiate(bullet, gun_jump_down.position, gun_jump_down.rotation);


			} 
			else if (render.flipX == true)
			{
				if (isdown == true && isrun == true)
				{
					Instantiate(bullet, gun_left_down.position, gun_left_down.rotation);

				}
				else if (isup == true && isrun == true)
				{
					Instantiate(bullet, gun_left_up.position, gun_left_up.rotation);

				}
				else if(isdown == true && isrun == false)
				{
					Instantiate(bullet, gun_down_left.position, gun_down_left.rotation);

				}
				else if(isup == true && isrun == false)
				{
					Instantiate(bullet, gun_up_left.position, gun_up_left.rotation);

				}
				else
				{
					Instantiate(bullet, gun_left.position, gun_left.rotation);
				}


			}
			else if (isdown == true && isrun == true)
			{
				Instantiate(bullet, gun_right_down.position, gun_right_down.rotation);

			}
			else if (isup == true && isrun == true)
			{
				Instantiate(bullet, gun_right_up.position, gun_right_up.rotation);

			}
			else if (isdown == true && isrun == false)
			{
				Instantiate(bullet, gun_down_right.position, gun_down_right.rotation);

			}
			else if (isup == true && isrun == false)
			{
				Instantiate(bullet, gun_up_right.position, gun_up_right.rotation);

			}

			else
			{
				Instantiate(bullet, gun_right.position, gun_right.rotation);
			}


		}



	}


	/// <summary>
	/// The player's invincible
	/// </summary>
	void player_invincible()
	{
		// invincible_time counts down in fixed-step seconds; at zero the sprite is forced visible
		// and the shield object is hidden.
		if (invincible_time > 0)
		{
			invincible_time -= Time.fixedDeltaTime;
			shine_player();
			isdefined = true;
			defined.SetActive(true);


		}
		else
		{
			render.enabled = true;
			shineTime = 0;
			invincible_time = 0;
			isdefined = false;
			defined.SetActive(false);
		}
	}

	/// <summary>
	/// Blinking Effect
	/// </summary>
	void shine_player()
	{
		shineTime += 1;
		// The sprite shows for three steps and hides for three: shineTime 3, 4 and 5 hide it, 6
		// shows it again.
		if (shineTime % 6 >= 3)
		{
			render.enabled = false;

		}
		else
		{
			render.enabled = true;

		}

	}


	void OnCollisionEnter2D(Collision2D col)
	{

		//Reset the height of the player
		if (col.gameObject.tag == "ground" || col.gameObject.tag == "Untagged")
		{

			// Landing on a new platform first restores collision with the previous one, ending any
			// drop-through.
			if (ground != null)
			{
				Physics2D.IgnoreCollision(ground.GetComponent<Collider2D>(), GetComponent<Collider2D>(), false);
			}
			ground = col.gameObject;

			// A platform whose y is at least 0.1 above the player's becomes Untagged and so is not
			// footing; with player y 1.0, a platform at 1.05 stays ground, one at 1.2 becomes
			// Untagged.
			if (col.gameObject.transform.position.y >= transform.position.y + 0.1f)
			{
				col.gameObject.tag = "Untagged";
				//not to hit the ground
			}
			else
			{
				col.gameObject.tag = "ground";
			}


		}

		//The player dies when it touches
		if (col.gameObject.tag == "enemy" && !isdefined|| col.gameObject.tag == "Finish")
		{
			// Finish kills even while invincible, since && binds tighter than ||.
			render.enabled = true;
			isdeath = true;
			enemy = col.gameObject;
			// forceDeath is the knockback x velocity: an enemy on the left pushes the player right
			// at 0.6, one on the right pushes left, and equal x gives 0.
			if (col.gameObject.transform.position.x < transform.position.x)
			{
				forceDeath = .6f;
			}
			else if (col.gameObject.transform.position.x > transform.position.x)
			{
				forceDeath = -.6f;
			}
			else
			{
				forceDeath = 0;
			}
		}


		// This runs after the retag above, so only platforms judged to be underfoot reset the jump
		// state.
		if (col.gameObject.tag == "ground" || col.gameObject.tag == "groundNoDown")
		{
			if (ground != null) Physics2D.IgnoreCollision(ground.GetComponent<Collider2D>(), GetComponent<Collider2D>(), false);
			ground = col.gameObject;
            groundVoice.Play();
            time_jump = 0;
			isground = true;
			isjump = false;
			isdrop = false;
		}


		if (col.gameObject.tag == "Respawn")
		{
			SceneManager.LoadScene("relife");

		}


	}

	void OnCollisionExit2D(Collision2D col)
	{

		//Reset the height of the player
		if (col.gameObject.tag == "ground" || col.gameObject.tag == "Untagged")
		{
			if (col.gameObject.transform.position.y >= transform.position.y + 0.1f)
			{
				col.gameObject.tag = "Untagged";
				//Do not jump on the ground
			}
			else
			{
				col.gameObject.tag = "ground";
			}


		}



		// Only leaving the ground last landed on ends the footing; an adjacent one left behind does not.
		if ((col.gameObject.tag == "ground" || col.gameObject.tag == "groundNoDown") && col.gameObject == ground)
		{
			isground = false;
		}


	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "enemy" && !isdefined)
		{

			isdeath = true;
			enemy = col.gameObject;
			if (col.gameObject.transform.position.x < transform.position.x)
			{
				forceDeath = .6f;
			}
			else if (col.gameObject.transform.position.x > transform.position.x)
			{
				forceDeath = -.6f;
			}
			else
			{
				forceDeath = 0;
			}
		}

	}


	void ground_voice()
	{
		groundVoice.Play();
	}

	void scene(){
		SceneManager.LoadScene ("death");
	}
}
