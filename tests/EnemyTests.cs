/*
 * Checks the enemy, projectile, pickup and scenery scripts one at a time. Each test places a
 * scripted object, steps the engine frame by frame and asserts positions, velocities, animator
 * flags, hit points and which objects remain. At 0.02 s a step, a step count translates into time:
 * 50 steps are one second. Wakes and ShootDown are shared checks. The first proves a script stays
 * idle until its object is moved near the camera; the second proves an exact number of hits
 * removes the object and leaves one more death effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies, shots, items and scenery, each wired as a scene would, beside a camera and a player at the origin.
public class EnemyTests : EngineTest
{
    readonly Collider2D player;

    public EnemyTests()
    {
        // The camera stays at the origin, so an object spawned at x 2 or 3 starts far from it, and
        // moving it to x 1 brings it close.
        Levels.Make("Main Camera", "MainCamera");
        player = Thing("player");
    }

    static Vector3 At(Component c) => c.transform.position;

    static void Move(Component c, float x, float y = 0) => c.transform.position = new Vector3(x, y, 0);

    /// <summary>
    /// A parameter that was never set reads as false.
    /// </summary>
    static bool Ani(Component c, string name) => c.GetComponent<Animator>().GetBool(name);

    // Its animator, turned off, stays off while the camera is far and is on after a step within reach of it.
    static Animator Wakes(Component e)
    {
        // The animator is switched off first, so finding it on after the move proves the script
        // turned it on. The first step, still at the spawn point, must leave it off.
        var ani = e.GetComponent<Animator>();
        ani.enabled = false;
        Engine.Step();
        Assert.False(ani.enabled);
        Move(e, 1);
        Engine.Step();
        Assert.True(ani.enabled);
        return ani;
    }

    // Takes exactly `hits` player bullets to remove it, leaving its death effect.
    static void ShootDown(MonoBehaviour e, int hits)
    {
        // Counting effects first lets a test that already killed something still expect exactly
        // one more. Example: ShootDown(e, 5) sends four hits, steps once and needs e alive, then a
        // fifth hit and a step must remove it.
        var effects = All(e.GetType().Name + ".death").Length;
        var shot = Thing("bullet");
        for (var i = 1; i < hits; i++) Enter(e, shot);
        Engine.Step();
        Assert.True(e != null);
        Enter(e, shot);
        Engine.Step();
        // A removed object compares equal to null, which is how every removal is checked here;
        // GetType still works on it below.
        Assert.True(e == null);
        Assert.Equal(effects + 1, All(e.GetType().Name + ".death").Length);
    }

    [Fact]
    public void EnemyControllIdlesThenFiresEveryTwentyStepsNearTheCamera()
    {
        // Spawned at x 3, it does nothing for 100 steps. Moved to 1.5, it has fired nothing after
        // 74 steps, once by step 104, and again 20 steps later.
        var e = Spawn<EnemyControll>("enemy", 3);
        Engine.Step(100);
        Move(e, 1.5f);
        Engine.Step(74);
        Assert.Empty(All("EnemyControll.bullet"));
        Engine.Step(30);
        Assert.Single(All("EnemyControll.bullet"));
        Assert.True(Ani(e, "IsAttack"));
        Engine.Step(20);
        Assert.Equal(2, All("EnemyControll.bullet").Length);
        // The bullet_no hit and the bullet hit together leave hp at 18.5, so ShootDown needs 19
        // more hits.
        Enter(e, Thing("bullet_no"));
        Enter(e, Thing("bullet"));
        Assert.Equal(18.5f, e.hp);
        ShootDown(e, 19);
    }

    [Fact]
    public void Enemy2WalksNearTheCameraHopsWhereTheGroundEndsAndWalksThroughTheBorder()
    {
        var e = Spawn<Enemy2>("enemy", 3);
        var sensor = Levels.Make("sensor", "Untagged", -0.1f, -0.1f, e.transform).AddComponent<Enemy2Trigger>();
        sensor.enemy2 = e;
        var ground = Thing("ground");
        Touch(e, ground);
        Touch(e, Thing("ground", 3));
        Separate(e, ground);
        Enter(e, Thing("bullet"));
        Engine.Step();
        // At x 3 it does not walk, yet a bullet still brings hp to 2.
        Assert.Equal(3, At(e).x);
        Assert.Equal(2, e.hp);
        Move(e, 1);
        Engine.Step(10);
        // From x 1, ten steps leave it at 0.9, which is 0.01 a step.
        Assert.Equal(0.9f, At(e).x, 4);
        var body = e.GetComponent<Rigidbody2D>();
        sensor.SendMessage("OnTriggerExit2D", ground);
        Engine.Step();
        // Losing the ground under the sensor sets the velocity to (0, 2) on the next step. With
        // the ground entered again, the vertical speed stays 0.
        Assert.Equal(new Vector2(0, 2), body.velocity);
        body.velocity = new Vector2(0, 0);
        Enter(sensor, ground);
        Engine.Step();
        Assert.Equal(0, body.velocity.y);
        var border = Thing("border");
        Enter(e, border);
        Assert.True(Physics2D.GetIgnoreCollision(border, e.GetComponent<Collider2D>()));
        ShootDown(e, 2);
        Assert.True(e.deathVoice.isPlaying);
    }

    [Fact]
    public void EnemyFiresAndCanBeHurtOnlyWithinReachOfTheCamera()
    {
        // At x 2, shooting makes no shot and a hit leaves hp at 5. At x 1 one shot appears, and
        // five hits end it.
        var e = Spawn<enemy>("enemy", 2);
        e.SendMessage("shoot");
        Enter(e, Thing("bullet"));
        Assert.Empty(All("enemy.bullet_enemy"));
        Assert.Equal(5, e.hp);
        Move(e, 1);
        e.SendMessage("shoot");
        Assert.Single(All("enemy.bullet_enemy"));
        ShootDown(e, 5);
    }

    [Fact]
    public void Enemy5WakesOnceTheCameraIsNearAndFires()
    {
        var e = Spawn<enemy5>("enemy", 2);
        Engine.Step();
        Enter(e, Thing("bullet"));
        Assert.Equal(10, e.hp);
        Assert.True(Wakes(e).GetBool("IsDown"));
        e.SendMessage("tank");
        Assert.Single(All("enemy5.bullet"));
        ShootDown(e, 10);
        Assert.True(e.deathVoice.isPlaying);
    }

    [Fact]
    public void PaotaiAttacksNearTheCameraAndLobsShellsThatLastASecond()
    {
        var p = Spawn<paotai>("enemy", 2);
        Engine.Step();
        Assert.False(Ani(p, "IsAttack"));
        Move(p, 1);
        Engine.Step();
        Assert.True(Ani(p, "IsAttack"));
        p.SendMessage("shoot");
        var shell = All("paotai.paodan");
        // The shell starts with velocity (-2, 2) and is gone 50 steps later.
        Assert.Equal(new Vector2(-2, 2), Assert.Single(shell).GetComponent<Rigidbody2D>().velocity);
        RemovedAfter(50, shell[0]);
        ShootDown(p, 10);
    }

    [Fact]
    public void TankWakesNearTheCameraAndAfterShootFiresAtOnceThenEveryCycle()
    {
        var t = Spawn<tank>("enemy", 2);
        Wakes(t);
        Assert.Empty(All("tank.pre_paodan"));
        t.SendMessage("shoot");
        // After shoot, the first shell exists within 30 steps and a second one 4 steps later.
        Engine.Step(30);
        Assert.Single(All("tank.pre_paodan"));
        Engine.Step(4);
        Assert.Equal(2, All("tank.pre_paodan").Length);
        ShootDown(t, 10);
    }

    [Fact]
    public void RobotWalksAndTurnsBackAtFinish()
    {
        var r = Spawn<robot>("enemy");
        Engine.Step(10);
        // Ten steps carry it 0.05 right, 0.005 a step. After it touches Finish, ten steps bring it
        // back to 0.
        Assert.Equal(0.05f, At(r).x, 4);
        Touch(r, Thing("Finish"));
        Engine.Step(10);
        Assert.Equal(0, At(r).x, 4);
        ShootDown(r, 10);
    }

    [Fact]
    public void RobotBigStepsLeftOnRunOnlyNearTheCameraOnBothAxes()
    {
        // At (1, 2) it is near on x but far on y, so run leaves x at 1. At (1, 0.5), run moves it
        // 0.05 left.
        var r = Spawn<robot_big>("enemy", 1, 2);
        Engine.Step();
        r.SendMessage("run");
        Assert.Equal(1, At(r).x);
        Move(r, 1, 0.5f);
        Engine.Step();
        r.SendMessage("run");
        Assert.Equal(0.95f, At(r).x, 4);
        ShootDown(r, 15);
    }

    [Fact]
    public void StoneManAttacksAndRestsInTurnNearTheCamera()
    {
        var s = Spawn<stone_man>("enemy", 0.5f);
        // With time_2 at 1, it is attacking after 5 steps, resting after 15 and attacking again
        // after 25.
        s.time_2 = 1;
        Engine.Step(5);
        Assert.True(Ani(s, "IsAttack"));
        Engine.Step(10);
        Assert.False(Ani(s, "IsAttack"));
        Engine.Step(10);
        Assert.True(Ani(s, "IsAttack"));
        s.SendMessage("shoot");
        Assert.Single(All("stone_man.bullet"));
        ShootDown(s, 20);
    }

    [Fact]
    public void GunStonePointsItsXAxisAtThePlayer()
    {
        // The gun is at the origin and the player at (-1, 1), so the direction is 135 degrees. The
        // turned x axis is then (cos 135°, sin 135°) = (-0.7071, 0.7071).
        var g = Levels.Make("gun").AddComponent<gun_stone>();
        Move(player, -1, 1);
        Engine.Step();
        var axis = g.transform.rotation * new Vector3(1, 0, 0);
        Assert.Equal(-0.7071f, axis.x, 3);
        Assert.Equal(0.7071f, axis.y, 3);
    }

    [Fact]
    public void XiaofeijiGoesUpAndDownBetweenItsHeightsNearTheCamera()
    {
        // At (2, 4.5) it stays put. Near the camera it climbs 0.01 a step from 4.5 (4.52 after two
        // steps), and from 5 it falls at the same rate (4.98).
        var f = Spawn<xiaofeiji>("enemy", 2, 4.5f);
        Engine.Step();
        Assert.Equal(4.5f, At(f).y);
        Move(f, 1, 4.5f);
        Engine.Step(2);
        Assert.Equal(4.52f, At(f).y, 4);
        Move(f, 1, 5);
        Engine.Step(2);
        Assert.Equal(4.98f, At(f).y, 4);
        ShootDown(f, 10);
    }

    [Fact]
    public void QuanyechaWalksToThePlayerJumpsWhenShotFromAfarAndShrugsOffCloseHits()
    {
        var q = Spawn<quanyecha>("enemy", 1);
        var sensor = Levels.Make("sensor", "Untagged", 0, 0, q.transform).AddComponent<quanyecha1>();
        sensor.quanyecha = q;
        var ground = Thing("ground");
        Touch(q, ground);
        Touch(q, Thing("ground", 1));
        Separate(q, ground);
        Engine.Step(5);
        // From x 1, five steps bring it to 0.96, 0.008 a step toward the player at the origin,
        // with flipX set.
        Assert.Equal(0.96f, At(q).x, 4);
        Assert.True(q.render.flipX);
        Enter(sensor, Thing("bullet"));
        Engine.Step();
        Assert.Equal(new Vector2(-0.5f, 3), q.rig.velocity);
        Enter(q, Thing("bullet"));
        // A hit from a distance takes 1 (hp 29). At x 0.2 it is attacking and a hit takes only 0.1
        // (hp 28.9), so with hp 0.1 one hit finishes it.
        Assert.Equal(29, q.hp, 4);
        Move(q, 0.2f);
        Engine.Step();
        Assert.True(Ani(q, "IsAttack"));
        Enter(q, Thing("bullet"));
        Assert.Equal(28.9f, q.hp, 4);
        q.hp = 0.1f;
        ShootDown(q, 1);
    }

    [Fact]
    public void UfoComesDownThenFollowsThePlayer()
    {
        var u = Spawn<UFO>("enemy", 0, 0.5f);
        Move(player, 1);
        Engine.Step();
        // At y 0.5 it sinks 0.005 in a step. At y 0.3 it instead moves 0.006 toward the player at
        // x 1.
        Assert.Equal(0.495f, At(u).y, 4);
        Move(u, 0, 0.3f);
        Engine.Step();
        Assert.Equal(0.006f, At(u).x, 4);
        u.SendMessage("shoot");
        Assert.Single(All("UFO.bullet"));
        ShootDown(u, 8);
        Assert.True(u.deathVoice.isPlaying);
    }

    [Fact]
    public void FollowDaodanFliesAlongItsAxesAndBurstsOnThePlayerOrWhenShotOrAfterThreeSeconds()
    {
        var d = Spawn<followDaodan>("enemy");
        // Turned 90 degrees, its x axis points up, so speed_x 0.01 moves it from the origin to (0,
        // 0.01) in one step.
        d.transform.rotation = Quaternion.Euler(0, 0, 90);
        d.speed_x = 0.01f;
        Engine.Step();
        Assert.Equal(0, At(d).x, 4);
        Assert.Equal(0.01f, At(d).y, 4);
        Touch(d, player);
        Engine.Step();
        Assert.True(d == null);
        Assert.Single(All("followDaodan.death"));
        ShootDown(Spawn<followDaodan>("enemy"), 5);
        var late = Spawn<followDaodan>("enemy");
        // Left alone, it is removed after 150 steps, three seconds.
        RemovedAfter(150, late);
    }

    [Fact]
    public void EnemyFlyFliesBackAndForthAndFiresAVolleyEveryTwoHundredSteps()
    {
        var f = Spawn<enemy_fly>("enemy");
        f.time = 5;
        f.speed_ = 0.01f;
        f.tran1 = Levels.Make("tran1", "Untagged", 0.1f, 0, f.transform).transform;
        // With speed_ 0.01, ten steps move it to -0.1 and the next ten bring it back to 0.
        Engine.Step(10);
        Assert.Equal(-0.1f, At(f).x, 4);
        Engine.Step(10);
        Assert.Equal(0, At(f).x, 4);
        // There is no shot by step 190 and two by step 205; their x positions differ by 0.1, the
        // offset of tran1.
        Engine.Step(170);
        Assert.Empty(All("enemy_fly.bullet"));
        Engine.Step(15);
        var volley = All("enemy_fly.bullet");
        Assert.Equal(2, volley.Length);
        Assert.Equal(0.1f, At(volley[0].transform).x - At(volley[1].transform).x, 4);
    }

    [Fact]
    public void PlayerShotsFlyStopOnHitsGoAtWallsAndSoftenThroughAShield()
    {
        var b = Spawn<bullet>("bullet");
        var ring = b.gameObject.AddComponent<CircleCollider2D>();
        b.speed = 0.05f;
        // Two steps at 0.05 put it at 0.1. The hit holds it there, plays destory and hides it, and
        // it is removed 49 steps after the step that followed the hit.
        Engine.Step(2);
        Enter(b, Thing("enemy"));
        Engine.Step();
        Assert.Equal(0.1f, At(b).x, 4);
        Assert.True(b.destory.isPlaying);
        Assert.False(ring.enabled || b.GetComponent<SpriteRenderer>().enabled);
        RemovedAfter(49, b);
        var soft = Spawn<bullet>("bullet");
        // Passing a defined shield retags the shot bullet_no and halves its volume; it lasts 75
        // steps.
        Enter(soft, Thing("defined"));
        Assert.Equal("bullet_no", soft.tag);
        Assert.Equal(0.5f, soft.destory.volume);
        RemovedAfter(75, soft);
        Levels.RokeMan();
        // In the climbing level, holding J for 12 frames fires shots. The first one, after
        // touching a box, stops and plays IsDestory while the others do not, and it is gone 40
        // steps later.
        Levels.Play(104);
        Hold(12, KeyCode.J);
        var f = All("bullet").Select(o => o.transform).ToArray();
        Enter(f[0], Thing("bufferBox"));
        var x = At(f[0]).x;
        Hold(10, KeyCode.J);
        Assert.Equal(x, At(f[0]).x);
        Assert.True(Ani(f[0], "IsDestory"));
        Assert.False(Ani(f[1], "IsDestory") || Ani(All("bullet").Last().transform, "IsDestory"));
        RemovedAfter(40, f[0]);
        var walled = new MonoBehaviour[] { Spawn<bullet>("bullet"), Spawn<F_bullet>("bullet") };
        // Both kinds of player shot are removed on the step after touching a wall.
        foreach (var w in walled) Enter(w, Thing("wall"));
        Engine.Step();
        Assert.All(walled, w => Assert.True(w == null));
    }

    [Fact]
    public void EnemyShotsFlyAndEndOnThePlayerOrWithTime()
    {
        var e = Spawn<enemy_bullet>("enemy");
        e.speed = 0.05f;
        Engine.Step();
        // Touching the player after one step at 0.05 stops the shot and hides its sprite; it is
        // removed on the 25th step after that.
        Touch(e, player);
        Engine.Step(24);
        Assert.Equal(0.05f, At(e).x, 4);
        Assert.False(e.GetComponent<SpriteRenderer>().enabled);
        Assert.True(e != null);
        Engine.Step();
        Assert.True(e == null);
        var shotDown = Spawn<enemy_bullet>("enemy");
        Enter(shotDown, Thing("bullet"));
        var e1 = Spawn<enemy1bullet>("enemy");
        e1.speed = 0.05f;
        Enter(e1, player);
        // The shot that was hit by a bullet is gone within these 49 steps. The enemy1bullet that
        // met the player at spawn never moves, plays IsDestory, and is removed on step 50.
        Engine.Step(49);
        Assert.True(shotDown == null);
        Assert.Equal(0, At(e1).x);
        Assert.True(Ani(e1, "IsDestory"));
        Engine.Step();
        Assert.True(e1 == null);
        var fly = Spawn<Bullet_fly_enemy>("enemy");
        fly.speed = 0.05f;
        // Unhit, it travels 0.05 a step, reaching 1.2 after 24 steps, and is removed on the 25th.
        Engine.Step(24);
        Assert.Equal(1.2f, At(fly).x, 4);
        Engine.Step();
        Assert.True(fly == null);
        var stone = Spawn<stone_bullet>("enemy");
        var late = Spawn<stone_bullet>("enemy");
        Engine.Step();
        // Stone shots move 0.03 a step and burst with a death effect on touching the player. An
        // untouched one is removed after 150 steps in all.
        Assert.Equal(0.03f, At(stone).x, 4);
        Touch(stone, player);
        Engine.Step();
        Assert.True(stone == null);
        Assert.Single(All("stone_bullet.death"));
        RemovedAfter(148, late);
    }

    [Fact]
    public void AnOpenedBoxNearTheCameraBreaksIntoAnItemThatThePlayerPicksUp()
    {
        var box = Spawn<buffer>("bufferBox", 2);
        var item = Spawn<buffer_>("item");
        item.gameObject.SetActive(false);
        box.buffer_1 = item.gameObject;
        var shot = Thing("bullet");
        box.SendMessage("open");
        // Opened at x 2, a hit does nothing. Closed at x 1, a hit plays the sound but the box
        // survives. Opened at x 1, a hit removes it, leaves a death effect and activates buffer_1
        // with velocity (0, 2).
        Engine.Step();
        Enter(box, shot);
        Move(box, 1);
        Engine.Step();
        box.SendMessage("close");
        Enter(box, shot);
        Assert.True(box.deathVoice.isPlaying);
        Engine.Step();
        Assert.True(box != null);
        box.SendMessage("open");
        Enter(box, shot);
        Engine.Step();
        Assert.True(box == null);
        Assert.Single(All("buffer.death"));
        var launched = Assert.Single(All("item")).GetComponent<buffer_>();
        Assert.Equal(new Vector2(0, 2), launched.GetComponent<Rigidbody2D>().velocity);
        var enemy = Thing("enemy");
        Touch(launched, enemy);
        Assert.True(Physics2D.GetIgnoreCollision(enemy, launched.GetComponent<Collider2D>()));
        // Touching the player hides the item and stops further contact with the player; the item
        // is removed 100 steps later.
        Touch(launched, player);
        Assert.False(launched.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Physics2D.GetIgnoreCollision(player, launched.GetComponent<Collider2D>()));
        Assert.True(launched.d.isPlaying);
        RemovedAfter(100, launched);
    }

    [Fact]
    public void DoorOpensForAPlayerOrWudiFromItsLeftAndPlaysItsSound()
    {
        var door = Spawn<Door>("door", 1);
        var ani = door.GetComponent<Animator>();
        ani.enabled = false;
        // The door is at x 1. A player at 1.5, to its right, leaves the animator off, while the
        // player at 0 turns it on and opens it. Leaving closes the door, and a wudi at 0.5 opens
        // it again.
        Enter(door, Thing("player", 1.5f));
        Assert.False(ani.enabled);
        Enter(door, player);
        Assert.True(ani.enabled && ani.GetBool("IsOpen"));
        door.SendMessage("OnTriggerExit2D", player);
        Assert.False(ani.GetBool("IsOpen"));
        Enter(door, Thing("wudi", 0.5f));
        Assert.True(ani.GetBool("IsOpen"));
        door.SendMessage("play");
        Assert.True(door.door.isPlaying);
        door.SendMessage("stop");
        Assert.False(door.door.isPlaying);
    }

    [Fact]
    public void ShieldsLetEnemiesThroughThePlayerUntilTheyLeave()
    {
        var hero = Levels.RokeMan();
        // The run-and-gun shield finds the first player; the climbing level's is wired to its hero.
        var shields = new (Component, Collider2D)[]
        {
            (Spawn<defined>("defined"), player),
            (hero.defined.GetComponent<Collider2D>(), hero.GetComponent<Collider2D>()),
        };
        // One step runs both shields' Start before any contact.
        Engine.Step();
        foreach (var (shield, body) in shields)
        {
            var enemy = Thing("enemy");
            Enter(shield, enemy);
            Assert.True(Physics2D.GetIgnoreCollision(enemy, body));
            shield.SendMessage("OnTriggerExit2D", enemy);
            Assert.False(Physics2D.GetIgnoreCollision(enemy, body));
        }
    }

    [Fact]
    public void TheDeathEffectIsRemovedTwoSecondsAfterItsFirstFrame()
    {
        var effect = Spawn<death>("effect");
        // 100 steps at 0.02 s make the two seconds.
        RemovedAfter(100, effect);
    }
}
