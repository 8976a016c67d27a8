/*
 * Drives the player character on each physics step. FixedUpdate reads keyboard input for running,
 * jumping, shooting and ladder climbing, then runs stone lifting, invincibility blinking and hurt
 * recovery. Those last handlers decide through islife whether input is read on the next step.
 * Collision and trigger callbacks feed this loop by setting the ground, ladder, snow, stone and
 * hurt flags, and by retagging touched objects as ground, Untagged or stone according to their
 * height relative to the player. Input is ignored for the first two seconds through start_time,
 * and reaching zero hp only raises isdeath, which RokeManGameControll acts on.
 */
using UnityEngine;

public class RokeManControll : MonoBehaviour {

    //刚体和渲染器和animator
    private Rigidbody2D rig;
    private SpriteRenderer render;
    private Animator ani;

    //计时时间
    public float time_;
    /// <summary>
    /// Set to 1 while airborne after an air hit and to 0 otherwise; hurt_player recomputes it every
    /// step, so it works as a flag rather than a countdown.
    /// </summary>
    public float time_1;
    /// <summary>
    /// Horizontal displacement applied per fixed step by transform_player; on snow it ramps toward
    /// plus or minus speed instead of jumping there.
    /// </summary>
    public float speed_;
    /// <summary>
    /// Upward velocity used by jump_player: copied from jump (2.5) on landing and zeroed on leaving
    /// the ground, so it is nonzero only while grounded.
    /// </summary>
    private float jump_;
    /// <summary>
    /// Knockback x velocity, plus or minus hurt pointing away from the enemy; zeroed when the enemy
    /// contact ends.
    /// </summary>
    private float hurt_;
    private float throw_;
    public float start_time;
    public float invincible_time;
    /// <summary>
    /// Delay before a lifted stone can be thrown: set to 0.5 s when a stone is touched from the
    /// side, and counted down only while the player is lined up with it.
    /// </summary>
    private float stone_time;
    /// <summary>
    /// 1 while a stone is carried; lift_player then pins it to liftTransform every step, and
    /// jump_player refuses to jump.
    /// </summary>
    private float stone_flag;
    /// <summary>
    /// Post-throw time (0.5 s) during which the lift animation stays on and input stays locked.
    /// </summary>
    private float throw_time;
    /// <summary>
    /// Vertical ladder step per fixed step, either plus or minus pa_force or 0; OnTriggerExit2D
    /// reads its sign to detect climbing off the top.
    /// </summary>
    private float pa_;
    private float bullet_time;
    /// <summary>
    /// Call counter for shine_player's blink; reset to 0 when invincibility ends.
    /// </summary>
    public float shineTime;

    //浮点类型数据

    private float speed = 0.016f;
    private float jump = 2.5f;
    private float hurt = 1.8f;
    private float stone_force = 3;
    private float throw_force = 2;
    private float pa_force = 0.006f;

    //生命值
    public int hp;  //play's life

    /// <summary>
    /// Per-step speed change on snow: with speed 0.016, full speed is reached after 16 steps, and
    /// coasting to a stop takes about as many.
    /// </summary>
    public float a = 0.001f;

    //人物状态
    private bool isrun;
    private bool isjump;
    public bool isground;
    public bool ishurt;
    private bool isattack;
    private bool isladder;
    /// <summary>
    /// Gates input in FixedUpdate; lift_player writes it first and hurt_player writes it
    /// afterwards, so once started the hurt_player result is the one the next step sees.
    /// </summary>
    private bool islife;
    private bool isstart;
    private bool isground_hurt;
    /// <summary>
    /// Touching a stone from the side; attacking then picks the stone up instead of shooting,
    /// because shoot_player requires this to be false.
    /// </summary>
    private bool islift;
    /// <summary>
    /// Horizontally within 0.1 of the touched stone; required for a throw.
    /// </summary>
    private bool isposition;
    private bool isup;
    private bool isdown;
    private bool isopen;
    /// <summary>
    /// Inside a ladder_open trigger; only set when that trigger is entered while airborne.
    /// </summary>
    private bool isladder_;
    /// <summary>
    /// Standing on top of OpenLadder and lined up with the ladder; pressing S there drops the
    /// player through the platform.
    /// </summary>
    private bool isdown_ladder;
    /// <summary>
    /// True from stop_ladder until to_life; while true, hurt_player keeps islife false.
    /// </summary>
    private bool isladder_up;
    /// <summary>
    /// Inside a snow trigger, which switches transform_player to gradual acceleration.
    /// </summary>
    public bool issolid;
    /// <summary>
    /// Set while the player is parented to a fly_enemy.
    /// </summary>
    public bool ismove;
    public bool isdeath;

    /// <summary>
    /// Last stone collided with; it is kept after contact ends, so lift_player keeps measuring
    /// against it until another stone is touched.
    /// </summary>
    private GameObject StoneTouch;
    /// <summary>
    /// Object last landed on; OnCollisionExit2D compares against it before clearing isground.
    /// </summary>
    private GameObject GroundTouch;
    /// <summary>
    /// Ground or Untagged object hit while inside a ladder_open trigger; its collision with the
    /// player is switched off to pass through it and switched back on when the trigger is left.
    /// </summary>
    private GameObject OpenLadder;
    private GameObject LadderTouch;
    //子弹预制体
    public GameObject prefab_bullet;

    /// <summary>
    /// Point that a carried stone is moved to on every step.
    /// </summary>
    public Transform liftTransform;
    /// <summary>
    /// Bullet spawn points; the jump variants are used while the player is not grounded.
    /// </summary>
    public Transform gun_right;
    public Transform gun_left;
    public Transform gun_right_jump;
    public Transform gun_left_jump;

    /// <summary>
    /// Live instance of prefab_hurt; hurt_player keeps it at the player and schedules its
    /// destruction, and once it is destroyed it reads as null, so the next hit instantiates a fresh
    /// one.
    /// </summary>
    public GameObject hurt_effect;
    public GameObject prefab_hurt;
    /// <summary>
    /// Object shown only while invincible.
    /// </summary>
    public GameObject defined;

    /// <summary>
    /// Area flags set while inside the Position, Location and bridge triggers; RokeManGameControll
    /// reads the first two to spawn blocks.
    /// </summary>
    public bool Trigger_1;
    public bool Trigger_2;
    public bool Trigger_3;

    /// <summary>
    /// Played on every landing, whether on ground or on top of a stone.
    /// </summary>
    public AudioSource onGround;
    public AudioSource hurtmusic;
    /// <summary>
    /// Starts grounded with 10 hp; a start_time of 2 makes start_player hold off input for two
    /// seconds.
    /// </summary>
    void Start () {

        //播放器实体
        hp = 10;
        rig = GetComponent< Rigidbody2D>();
        render = GetComponent<SpriteRenderer>();
        ani = GetComponent<Animator>();
        //初始状态
        isrun = false;
        isjump = false;
        isground = true;
        ishurt = false;
        isattack = false;
        isladder = false;
        isladder_ = false;
        islife = true;
        isground_hurt = false;
        isstart = false;
        islift = false;
        isup = false;
        isdown = false;
        isopen = false;
        isdeath = false;

        //初始化计时器
        invincible_time = 0;
        speed_ = 0;
        start_time = 2;
        stone_flag = 0;
        bullet_time = 0;
        shineTime = 0;

    }

    //人物移动方法
    private void transform_player()
    {
        //游戏内键盘按键
        if (Input.GetKey(KeyCode.D))
        {
            isrun = true;
            render.flipX = false;
        }
        else if (Input.GetKey(KeyCode.A))
        {
            isrun = true;
            render.flipX = true;
        }
        else
        {
            isrun = false;
        }
        // Off snow the step is set outright. On snow it moves by a toward the target each step,
        // but on a ladder it snaps to half speed. For example, turning on snow from full left
        // (-0.016) to right takes 32 steps.
        if (isrun)
        {
            if (!render.flipX)
            {
                if (!issolid)
                {
                    if (isladder)
                    {
                        speed_ = speed / 2;
                    }
                    else
                    {
                        speed_ = speed;
                    }
                }
                else if (isladder)
                {
                    speed_ = speed / 2;
                }
                else
                {
                    if (speed_ < speed)
                    {
                        speed_ += a;
                    }
                }
            }
            else
            {
                if (!issolid)
                {
                    if (isladder)
                    {
                        speed_ = -speed / 2;
                    }
                    else
                    {
                        speed_ = -speed;
                    }
                }
                else if (isladder)
                {
                    speed_ = -speed / 2;
                }
                else
                {
                    if (speed_ > -speed)
                    {
                        speed_ -= a;
                    }
                }
            }
        }
        else
        {
            // the situation of the unisolid
            if (!issolid)
            {
                speed_ = 0;
            }
            else
            {
                // Coasting on snow: speed_ moves a toward zero each step and snaps to 0 once
                // within 0.001, so 0.016 stops after about 16 steps.
                if (speed_ < -0.001)
                {
                    speed_ += a;
                }
                else if (speed_ > 0.001)
                {
                    speed_ -= a;
                }
                else
                {
                    speed_ = 0;
                }
            }

        }
        // Moves the transform directly, independent of rig.velocity.
        transform.Translate(speed_,0,0);
    }

    //人物跳跃方法
    private void jump_player() {
        // Jumps only when grounded, not carrying a stone and outside both ladder triggers.
        // Clearing isup and isdown and restoring gravity drops any climbing state.
        if (Input.GetKey(KeyCode.K) &&stone_flag==0 &&isground && !isladder_ && !isladder)
        {
            rig.velocity = new Vector3(0, jump_, 0);
            rig.gravityScale = 1;
            isup = false;
            isdown = false;
        }
        
    }

    //人物攻击方法
    private void attack_player() {
        // isattack mirrors J each step; up_player may clear it, and shoot_player and lift_player
        // read it later in the same step.
        if (Input.GetKey(KeyCode.J))
        {
            isattack = true;
        }
        else
        {
            isattack = false;
        }
    }

    //人物受伤方法
    private void hurt_player() {
        
        // Keeps any live hurt effect just above the player and schedules its removal 0.5 s ahead.
        if (hurt_effect != null)
        {
            hurt_effect.transform.position = new Vector3(transform.position.x, transform.position.y + 0.12f, transform.position.z);
            Destroy(hurt_effect, 0.5f);
        }
        // Knockback: while ishurt is set, x velocity is forced to hurt_. A step that finds no
        // effect spawns one, and a step that finds one clears ishurt, so the push lasts one or two
        // steps unless enemy contact ends it first.
        if (ishurt)
        {
            rig.velocity = new Vector3(hurt_, 0, 0);
            if (hurt_effect == null)
            {
                hurt_effect = Instantiate(prefab_hurt);
            }
            else
            {
                ishurt = false;
            }
        }
        else
        {
            // The grounded stun time_ (0.4 s) only counts down after the knockback has ended.
            if (time_ > 0)
            {
                time_ -= Time.deltaTime;
            }else
            {
                time_ = 0;
            }
        }
        // Keeps input locked for the whole fall after an air hit, until landing clears
        // isground_hurt.
        if (!isground && isground_hurt)
        {
            time_1 = 1;
        }
        else
        {
            time_1 = 0;
        }
        // While any hurt or throw timer is running, or from stop_ladder to to_life, islife stays
        // false and FixedUpdate skips player input.
        if (isstart)
        {
            if (time_1 > 0 || time_ > 0|| throw_time>0 || isladder_up)
            {
                islife = false;
            }
            else
            {
                islife = true;
            }
        }
    }

    //无敌帧方法
    private void invincible_player()
    {
        // invincible_time is set to 2 s by an enemy hit and counted down here; OnCollisionEnter2D
        // ignores enemies while it is above zero.
        if (invincible_time > 0)
        {
            invincible_time -= Time.deltaTime;
        }
        else
        {
            invincible_time = 0;
        }
        if (invincible_time > 0)
        {
            shine_player();
            defined.SetActive(true);
        }
        else
        {
            // Resets the blink counter and forces the sprite visible, since shine_player may have
            // left it hidden.
            shineTime = 0;
            render.enabled = true;
            defined.SetActive(false);
        }
    }

    //玩家开始方法
    private void start_player()
    {
        // Counts start_time down; once isstart is true the body never runs again.
        if (!isstart)
        {
            if (start_time > 0)
            {
                isstart = false;
                start_time -= Time.deltaTime;
            }
            else
            {
                start_time = 0;
                isstart = true;
            }
        }
    }

    private void lift_player()
    {
        // Only a stone still tagged stone counts. ground_stone_player retags a stone below the
        // player as ground, so standing on a stone takes the else branch and resets the throw
        // state.
        if (StoneTouch != null && StoneTouch.tag== "stone")
        {
            if (StoneTouch != null)
            {
                Vector3 pos = StoneTouch.transform.position;
                if (Mathf.Abs(pos.x - transform.position.x) <0.1)
                {
                    isposition = true;
                }
                else
                {
                    isposition = false;
                }
            }
            // Attacking while touching a stone's side picks it up; stone_flag stays 1 until the
            // stone is thrown or contact ends.
            if (islift && isattack)
            {
                stone_flag = 1;
            }
            if (isposition)
            {
                if (stone_time > 0)
                {
                    stone_time -= Time.deltaTime;
                }else
                {
                    stone_time = 0;
                }
            }
            // A throw needs alignment, an attack and stone_time used up. For example, facing left
            // gives throw_ of -2, so the stone leaves with velocity (-2, 1).
            if(isposition && isattack && stone_time==0)
            {
                stone_flag = 0;
                if (!render.flipX)
                {
                    throw_ = throw_force;
                }
                else
                {
                    throw_ = -throw_force;
                }
                throw_time = 0.5f;
                StoneTouch.GetComponent<Rigidbody2D>().velocity = new Vector3(throw_, 1, 0);//发出力
                isattack = false;
            }
            // The carried stone is teleported to liftTransform every step rather than attached to
            // the player.
            if (stone_flag == 1)
            {
                StoneTouch.transform.position = liftTransform.position;
            }
            // Holds the lift pose. hurt_player runs afterwards and, once started, also locks input
            // while throw_time is above zero.
            if (throw_time > 0)
            {
                ani.SetBool("IsLift", true);
                islife = false;
                throw_time -= Time.deltaTime;
            }
            else
            {
                ani.SetBool("IsLift", false);
                islife = true;
                throw_time = 0;
            }
        }
        else
        {
            throw_time = 0;
            islife = true;
            ani.SetBool("IsLift", false);
        }
        
    }

    private void ground_stone_player()
    {
        // Retags the touched stone on every step according to height: more than 0.05 below the
        // player, it becomes ground and lifting is cancelled; otherwise it is stone. This runs
        // before lift_player reads the tag.
        if (StoneTouch != null)
        {
            Vector3 pos = StoneTouch.transform.position;
            if (pos.y < transform.position.y - 0.05)
            {
                islift = false;
                StoneTouch.tag = "ground";
            }
            else
            {
                StoneTouch.tag = "stone";
            }
        }
    }

    private void up_player()
    {
        // 上移与下移的键盘指令控制
        if (Input.GetKey(KeyCode.W) && (isladder || isladder_))
        {
            ani.speed = 1;
            isup = true;
            isdown = false;
            isattack = false;
        }
        else if (Input.GetKey(KeyCode.S) && (isladder || isladder_))
        {
            ani.speed = 1;
            isdown = true;
            isup = false;
            isattack = false;
        }
        else
        {
            // Hanging on a ladder in the air with no key pressed freezes the climbing animation by
            // setting the animator speed to 0.
            if (!isground && (isladder || isladder_))
            {
                ani.speed = 0;
            }
            else 
            {
                ani.speed = 1;
            }
            isdown = false;
            isup = false;
        }
        // 判断是否站在梯子上
        if (OpenLadder != null)
        {
            Vector3 pos = LadderTouch.transform.position;
            if (Mathf.Abs(pos.x - transform.position.x) < 0.1)
            {
                Vector3 pos_ = OpenLadder.transform.position;
                if (pos_.y <= transform.position.y && isground )
                {
                    isdown_ladder = true;
                }
                else
                {
                    isdown_ladder = false;
                }
            }
            else
            {
                isdown_ladder = false;
            }
        }

        //除了在梯子上，其余不会涉及是否是上下指令
        // 上移和下移
        if (isup && (isladder || isladder_ || isdown_ladder))
        {
            rig.gravityScale = 0;
            pa_ = pa_force;
        }
        else if (isdown && (isladder || isladder_ || isdown_ladder))
        {
            rig.gravityScale = 0;
            pa_ = -pa_force;
        }
        else
        {
            pa_ = 0;
        }

        //跳起时的条件限度
        if (Input.GetKey(KeyCode.K))
        {
            rig.gravityScale = 1;
            if (!isground)
            {
                if (isladder || isladder_)
                {
                    ani.SetBool("IsJump", true);
                }
            }
        }

        //角色变化
        transform.Translate(0, pa_, 0);

        //打开梯子脱离机制

        //上层
        if (OpenLadder != null && isladder_)
        {
            Vector3 pos = OpenLadder.transform.position;
            if (pos.y > transform.position.y)
            {
                Physics2D.IgnoreCollision(OpenLadder.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
            }
        }

        //下层
        if (Input.GetKey(KeyCode.S) && isdown_ladder)
        {
            rig.gravityScale = 0;
            Physics2D.IgnoreCollision(OpenLadder.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
        }

        //回大地，如下
        if (Input.GetKey(KeyCode.S) && rig.gravityScale == 0)
        {
            isdown = true;
            transform.Translate(0, -pa_force, 0);
        }
        // Any gravity restore, whether from a jump, a trigger exit or stop_ladder, cancels the
        // climbing flags.
        if (rig.gravityScale == 1)
        {
            isdown = false;
            isup = false;
        }
    }

    //玩家开炮方法
    private void shoot_player()
    {
        // bullet_time rises by 0.1 per step while attacking, and a bullet spawns only when it
        // equals 0.1, which is the first step after a reset. It resets at 1, so holding J fires on
        // steps 1, 11, 21 and so on, while releasing J resets it so that the next press fires at
        // once.
        if (isattack && !islift)
        {
            bullet_time += 0.1f;
            if (bullet_time == 0.1f)
            {
                // The spawn point follows facing (flipX) and whether the player is grounded.
                if (!render.flipX)
                {
                    if (isground)
                    {
                        Instantiate(prefab_bullet, gun_right.position, gun_right.rotation);
                    }
                    else
                    {
                        Instantiate(prefab_bullet, gun_right_jump.position, gun_right_jump.rotation);
                    }
                }
                else
                {
                    if (isground)
                    {
                        Instantiate(prefab_bullet, gun_left.position, gun_left.rotation);
                    }
                    else
                    {
                        Instantiate(prefab_bullet, gun_left_jump.position, gun_left_jump.rotation);
                    }
                }
            }
            if (bullet_time >= 1)
            {
                bullet_time = 0;
            }
        }
        else
        {
            bullet_time = 0;
        }

    }

    //不同状态下的动画切换
    private void animation_player()
    {
        // idol is 1 while touching a stone's side and lined up with it.
        if (islift && isposition && StoneTouch.tag=="stone")
        {
            ani.SetFloat("idol",1);
        }
        else
        {
            ani.SetFloat("idol", 0);
        }
        if (isrun && !isladder && !isladder_)
        {
            ani.SetBool("IsRun", true);
        }
        else
        {
            ani.SetBool("IsRun", false);
        }
        // IsJump requires gravity to be on, so hanging on a ladder with gravity off never shows
        // the jump pose here.
        if (isjump && !isground && !isup && !isdown && rig.gravityScale == 1)
        {
            rig.gravityScale = 1;
            ani.SetBool("IsJump", true);
            ani.SetBool("IsIdol", false);
        }
        else
        {
            ani.SetBool("IsJump", false);
        }
        if (isattack && !isposition && !islift && isground)
        {
            ani.SetBool("IsAttack",true);
        }
        else
        {
            ani.SetBool("IsAttack", false);
        }
        // run blend: 1 while running and attacking, 2 while running lined up with a stone, 0
        // otherwise.
        if (isattack && isrun && !isposition)
        {
            ani.SetFloat("run", 1);
        }
        else
        {
            if (isrun && isposition  && StoneTouch.tag=="stone") {
                ani.SetFloat("run", 2);

            }
            else
            {
                ani.SetFloat("run", 0);
            }
        }
        // jump blend: 1 while attacking in the air, -1 while airborne after an air hit, 0
        // otherwise.
        if (isattack && !isground && !isground_hurt)
        {
            ani.SetFloat("jump", 1);
        }
        else
        {
            if (!isground && isground_hurt)
            {
                ani.SetFloat("jump", -1);
            }
            else
            {
                ani.SetFloat("jump", 0);
            }
        }
        // IsHurt follows only the grounded stun timer, because an air hit sets time_ to 0.
        if (time_ > 0)
        {
            ani.SetBool("IsHurt",true);
        }
        else
        {
            ani.SetBool("IsHurt", false);
        }

        // While climbing, the attack and run poses are forced off; touching ground with W or S
        // held shows idle instead of the ladder pose.
        if (isdown || isup)
        {
            ani.SetBool("IsAttack",false);
            ani.SetBool("IsRun",false);
            if (!isground)
            {
                ani.SetBool("IsLadder", true);
                ani.SetBool("IsIdol", false);
            }
            else
            {
                ani.SetBool("IsLadder", false);
                ani.SetBool("IsIdol", true);
            }
        }
        else
        {
            ani.SetBool("IsLadder", false);
            // Falling outside any ladder trigger forces the jump pose even when isjump is false.
            if(!isground && !isladder && !isladder_)
            {
                ani.SetBool("IsJump", true);
            }
        }
        if (isattack)
        {
            // Attacking while hanging still on a ladder in the air uses the ladder attack pose.
            if ((isladder_||isladder) && !isground && !isdown && !isup)
            {
                ani.SetBool("IsAttack_Ladder", true);
            }
            else
            {
                ani.SetBool("IsAttack_Ladder", false);
            }
        }
        else
        {
            ani.SetBool("IsAttack_Ladder", false);
        }
    }

    //闪烁效果
    private void shine_player()
    {
        // Hides the sprite when shineTime % 6 is 3, 4 or 5, giving three visible and three hidden
        // steps in turn.
        shineTime++;
        if (shineTime % 6 >= 3)
        {
            render.enabled = false;
        }
        else
        {
            render.enabled = true;
        }
    }

    //固定刷新
    private void FixedUpdate()
    {
        // Zero hp only raises isdeath; RokeManGameControll then destroys the player.
        if (hp <= 0)
        {
            isdeath = true;
        }
        // Order matters: stones are retagged before lift_player reads their tag, and hurt_player
        // runs last so that its islife decision is what the next step's gate sees.
        ground_stone_player();
        start_player();
        // Lift, invincibility and hurt handling run outside this gate, so their timers keep
        // counting down while input is locked.
        if (islife && isstart)
        {   //任何时候跑动减速，但是攀爬减速为实际的一半
            animation_player();
            transform_player();
            attack_player();
            jump_player();

            up_player();
            shoot_player();//攻击
        }
        lift_player();
        invincible_player();
        hurt_player();
        

    }

    private void Update()
    {
    }

    //物体的扫描
    private void OnCollisionEnter2D(Collision2D coll)
    {
       
        // change the realy ground's tag , avoid other ground
        if (coll.gameObject.tag == "ground" || coll.gameObject.tag=="Untagged")
        {
            // Example: with the player at y 1.0, a block at 0.9 becomes ground and one at 1.2
            // becomes Untagged, so bumping a block from below does not count as landing.
            Vector3 pos = coll.gameObject.transform.position;
            if (pos.y <= transform.position.y + 0.08)
            {
                coll.gameObject.tag = "ground";
            }
            else
            {
                coll.gameObject.tag = "Untagged";
            }
        }
        // 判断是否在地上
        if (coll.gameObject.tag == "ground")
        {   
            isjump = false;//跳跃石碰撞体
            isground = true;
            GroundTouch = coll.gameObject;
            isground_hurt = false;
            jump_ = jump;
            onGround.Play();
        }
        // Enemy contact costs one hp unless the player is invincible, and then grants 2 s of
        // invincibility. For example, an enemy to the right gives hurt_ of -1.8, pushing left. A
        // grounded hit adds a 0.4 s stun; an air hit locks input until landing instead.
        if (coll.gameObject.tag == "enemy" && invincible_time<=0) //人物与敌人的碰撞体判断
        {
            hp--;
            ishurt = true;
            hurtmusic.Play();
            invincible_time = 2f;
            Vector3 pos = coll.gameObject.transform.position;
            if (pos.x > transform.position.x)
            {
                hurt_ = -hurt;
            }
            else
            {
                hurt_ = hurt;
            }
            if (!isground)
            {
                time_ = 0;
                isground_hurt = true;
            }
            else
            {
                time_ = 0.4f;
                isground_hurt = false;
            }
        }
        // 判断角色是否和石头碰撞
        if (coll.gameObject.tag=="stone")
        {
            islift = true;
            StoneTouch = coll.gameObject;
            Vector3 pos = StoneTouch.transform.position;
            if (pos.y< transform.position.y - 0.05)
            {
                onGround.Play();
                isground = true;
                GroundTouch = coll.gameObject;
                isjump = false;
                isground_hurt = false;
                jump_ = jump;
                islift = false;
            }
            else
            {
                islift = true;
                stone_time = 0.5f;
            }
            
        }
        // 判断梯子脱离
        if (coll.gameObject.tag == "ground" || coll.gameObject.tag == "Untagged")
        {
            if (isladder_)
            {
                OpenLadder = coll.gameObject;
            }
        }
        //角色死亡
        if (coll.gameObject.tag=="ground_death")
        {
            isdeath = true;
        }
    }

    //碰撞结束判断
    private void OnCollisionExit2D(Collision2D coll)
    {
        // Only leaving the ground last landed on ends the footing; an adjacent one left behind does not.
        if (coll.gameObject.tag == "ground" && coll.gameObject == GroundTouch)
        {
            isjump = true;
            jump_ = 0f;
            isground = false;
        }
        // Leaving the enemy ends the knockback early.
        if (coll.gameObject.tag == "enemy")
        {
            ishurt = false;
            hurt_ = 0;
        }
        // Leaving the stone drops it: the per-step pinning stops and the throw delay is cleared.
        if(coll.gameObject.tag =="stone")
        {
            islift = false;
            stone_flag = 0;
            stone_time = 0;
        }
    }

    //无碰撞体触发器对象扫描
    private void OnTriggerEnter2D(Collider2D col)
    {
        //在梯子上的触发器判断
        if (col.tag == "ladder")
        {
            isrun = false;
            LadderTouch = col.gameObject;
            isladder = true;
        }
        // A ladder_open trigger entered while grounded is ignored until it is entered again while
        // airborne.
        if (col.tag == "ladder_open") 
        {
            if (!isground)
            {
                LadderTouch = col.gameObject;
                isladder_ = true;
            }
        }
        //在雪上的特殊移动
        if (col.tag == "snow") {
            issolid = true;
        }
        //区域一
        if (col.tag == "Position") {
            Trigger_1 = true;
        }
        //区域二
        if (col.tag == "Location") {
            Trigger_2 = true;
        }
        //区域三
        if (col.tag == "bridge") {
            Trigger_3 = true;
        }
        if (col.tag == "fly_enemy")
        {
            // Parenting makes the player move along with the fly_enemy; OnTriggerExit2D unparents
            // it.
            transform.parent = col.transform;
            ismove = true;
        }
    }
    
    //触发器碰撞结束判断
    private void OnTriggerExit2D(Collider2D col)
    {
        //脱离梯子的触发器判断
        if (col.tag == "ladder")
        {
            // Restores gravity and the animator speed, which up_player may have set to 0
            // mid-climb.
            ani.speed = 1;
            isladder = false;
            rig.gravityScale = 1;
            isdown = false;
            isup = false;
        }
        // Re-enables collision with OpenLadder so it can be stood on; if the player is still
        // moving up (pa_ > 0), the climb-off animation starts.
        if (col.tag == "ladder_open") {
            isladder_ = false;
            isdown = false;
            isup = false;
            rig.gravityScale = 1;
            if (OpenLadder != null)
            {
                Physics2D.IgnoreCollision(OpenLadder.GetComponent<Collider2D>(),GetComponent<Collider2D>(), false);
            }
            if (pa_ > 0)
            {
                ani.SetBool("IsLadder_Up",true);
            }
            
        }
        //脱离雪块触发器
        if (col.tag == "snow")
        {
            issolid = false;
        }
        //区域一
        if (col.tag == "Position")
        {
            Trigger_1 = false;
        }
        //区域二
        if (col.tag == "Location") {
            Trigger_2 = false;
        }
        //区域三
        if (col.tag == "bridge") {
            Trigger_3 = false;
        }
        if (col.tag == "fly_enemy")
        {
            transform.parent = null;
            ismove = false;
        }
    }

    
    //行走到上层梯子动画切换方法
    private void stop_ladder()
    {
        // Finishes climbing onto a platform: retags OpenLadder as ground, lands the player and
        // locks input through isladder_up until to_life. It requires OpenLadder to be set.
        ani.speed = 1;
        rig.gravityScale = 1;
        ani.SetBool("IsLadder_Up", false);
        OpenLadder.tag = "ground";
        jump_ = jump;
        isjump = false;
        isground = true;
        islife = false;
        isladder_up = true;
    }

    //切换动画后进入第一帧动画状况，解除角色锁定
    private void to_life()
    {
        // Clears the climb-off lock, so hurt_player no longer holds islife false because of it.
        isjump = false;
        islife = true;
        isladder_up = false;
    }
}
