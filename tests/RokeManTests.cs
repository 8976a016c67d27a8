/*
 * Drives the climbing level with held keys and hand-sent collision and trigger messages. It then
 * checks the hero's position, velocity, animator state, sounds and spawned objects against numbers
 * traced from frame counts, at about a hundred frames to two seconds. Each test starts from a
 * reset engine and a new level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The climbing level as the example builds it, after its first frame on the ground.
public class RokeManTests : EngineTest
{
    RokeManControll hero;

    public RokeManTests()
    {
        hero = Levels.RokeMan();
        Levels.Play(1);
    }

    float X => hero.transform.position.x;
    float Y => hero.transform.position.y;
    Rigidbody2D Body => hero.GetComponent<Rigidbody2D>();
    Animator Ani => hero.GetComponent<Animator>();

    // Past the two seconds that input is locked at the start.
    static void Unlock() => Levels.Play(104);

    static void Leave(Component target, Component other) => target.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>());

    void Move(float x, float y = 0) => hero.transform.position = new Vector3(x, y, 0);

    [Fact]
    public void TheHeroWaitsTwoSecondsThenRunsAtHalfSpeedOnLaddersAndSlidesOnSnow()
    {
        // With the constructor's frame, 99 held frames plus 5 idle ones make up the input lock, so
        // X must stay 0.
        Hold(99, KeyCode.D);
        Assert.Equal(0, X);
        Levels.Play(5);
        Hold(10, KeyCode.D);
        // 0.16 in ten frames is 0.016 a frame, and five frames of A take back 0.08.
        Assert.Equal(0.16f, X, 4);
        Hold(5, KeyCode.A);
        Assert.Equal(0.08f, X, 4);
        Assert.True(hero.GetComponent<SpriteRenderer>().flipX);
        // On a ladder, five frames of D add only 0.04, which is half speed.
        var ladder = Thing("ladder", X);
        Enter(hero, ladder);
        Hold(5, KeyCode.D);
        Assert.Equal(0.12f, X, 4);
        Leave(hero, ladder);
        Levels.Play(1);
        Enter(hero, Thing("snow"));
        Hold(4, KeyCode.D);
        Assert.Equal(0.13f, X, 4);
        // Released on snow, the hero slides 0.005 to 0.0071 further within ten frames and then
        // stops.
        Levels.Play(10);
        var stopped = X;
        Assert.InRange(stopped - 0.13f, 0.005f, 0.0071f);
        Levels.Play(5);
        Assert.Equal(stopped, X);
    }

    [Fact]
    public void KJumpsOnlyFromTheGroundAndNotOnALadder()
    {
        Unlock();
        // A second ground piece is still touched after the hero leaves the level's own, so footing
        // is any ground contact. Gravity is zeroed first to show that the jump sets it back to 1.
        var next = Thing("ground", 0.3f);
        Touch(hero, next);
        Separate(hero, GameObject.FindGameObjectWithTag("ground").transform);
        Body.gravityScale = 0;
        Hold(1, KeyCode.K);
        Assert.Equal(new Vector2(0, 2.5f), Body.velocity);
        Assert.Equal(1, Body.gravityScale);
        Body.velocity = new Vector2(0, 0);
        Separate(hero, next);
        Move(0, 0.5f);
        Levels.Play(1);
        Hold(1, KeyCode.K);
        Assert.Equal(0, Body.velocity.y);
        Move(0);
        Levels.Play(1);
        Enter(hero, Thing("ladder"));
        Hold(1, KeyCode.K);
        Assert.Equal(0, Body.velocity.y);
    }

    [Fact]
    public void JFiresOnTheFirstStepAndEveryTenthFromTheGunForFacingAndFooting()
    {
        Unlock();
        // Twelve held frames fire on steps 1 and 11, and the first shot comes from gun_right
        // because the hero faces right.
        Hold(12, KeyCode.J);
        var shots = All("bullet");
        Assert.Equal(2, shots.Length);
        Assert.Equal(hero.gun_right.position.y, shots[0].transform.position.y, 4);
        Levels.Play(1);
        Hold(1, KeyCode.A, KeyCode.J);
        Assert.Equal(hero.gun_left.position.x, All("bullet").Last().transform.position.x, 4);
        Assert.Equal(hero.gun_left.rotation, All("bullet").Last().transform.rotation);
        Move(X, 0.5f);
        Levels.Play(1);
        Hold(1, KeyCode.J);
        Assert.Equal(hero.gun_left_jump.position.y, All("bullet").Last().transform.position.y, 4);
    }

    [Fact]
    public void LaddersClimbWithoutGravityThroughAnOpeningTopAndBackDownFromIt()
    {
        Unlock();
        var ladder = Thing("ladder");
        Enter(hero, ladder);
        // Ten frames climb 0.06, or 0.006 a frame, with gravity off. The next idle frame pauses
        // the animator.
        Hold(10, KeyCode.W);
        Assert.Equal(0.06f, Y, 4);
        Assert.Equal(0, Body.gravityScale);
        Levels.Play(1);
        Assert.Equal(0, Ani.speed);
        Hold(2, KeyCode.S);
        Assert.True(Y < 0.06f);
        // Climbing through an opening top ignores collision with the platform at its height, so 45
        // frames of W rise past it.
        var top = Thing("ladder_open", 0, 0.3f);
        var platform = Thing("Untagged", 0, 0.3f);
        Enter(hero, top);
        Touch(hero, platform);
        Hold(45, KeyCode.W);
        Assert.True(Y > 0.3f);
        Assert.True(Physics2D.GetIgnoreCollision(platform, hero.GetComponent<Collider2D>()));
        // Leaving both triggers restores gravity and the collision, but IsLadder_Up holds until
        // stop_ladder runs. After to_life the platform is tagged ground.
        Leave(hero, top);
        Leave(hero, ladder);
        Assert.Equal(1, Body.gravityScale);
        Assert.False(Physics2D.GetIgnoreCollision(platform, hero.GetComponent<Collider2D>()));
        Assert.True(Ani.GetBool("IsLadder_Up"));
        hero.SendMessage("stop_ladder");
        hero.SendMessage("to_life");
        Assert.False(Ani.GetBool("IsLadder_Up"));
        Assert.Equal("ground", platform.tag);
        Hold(1, KeyCode.D);
        Assert.Equal(0.016f, X, 4);
        var y = Y;
        Hold(2, KeyCode.S);
        Assert.True(Y < y);
        Assert.Equal(0, Body.gravityScale);
        Assert.True(Physics2D.GetIgnoreCollision(platform, hero.GetComponent<Collider2D>()));
    }

    [Fact]
    public void AStoneBesideIsLiftedByJAndThrownHalfASecondLaterWhileOneBelowIsGround()
    {
        Unlock();
        var stone = Thing("stone", 0.05f);
        stone.gameObject.AddComponent<Rigidbody2D>();
        Touch(hero, stone);
        Hold(1, KeyCode.J);
        Assert.Equal(hero.liftTransform.position.y, stone.transform.position.y);
        Hold(1, KeyCode.K);
        Assert.Equal(0, Body.velocity.y);
        // 25 idle frames plus the J frame pass half a second, so the next J throws the stone at
        // (2, 1) with IsLift still set.
        Levels.Play(25);
        Hold(1, KeyCode.J);
        Assert.Equal(new Vector2(2, 1), stone.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Ani.GetBool("IsLift"));
        var x = X;
        // The throw roots the hero through 20 frames of D, and D works again ten frames later.
        Hold(20, KeyCode.D);
        Assert.Equal(x, X);
        Levels.Play(10);
        Hold(1, KeyCode.D);
        Assert.NotEqual(x, X);
        var under = Thing("stone", X, -0.1f);
        Touch(hero, under);
        Levels.Play(1);
        Assert.Equal("ground", under.tag);
    }

    [Fact]
    public void AnEnemyHurtsKnocksBackStunsAndLeavesTheHeroBlinkingAndInvincible()
    {
        Unlock();
        // Two frames after touching an enemy 0.2 to the right, one hp is gone and the push is 1.8
        // to the left.
        Touch(hero, Thing("enemy", 0.2f));
        Levels.Play(2);
        Assert.Equal(9, hero.hp);
        Assert.True(hero.hurtmusic.isPlaying);
        Assert.Equal(new Vector2(-1.8f, 0), Body.velocity);
        Assert.True(Ani.GetBool("IsHurt"));
        Assert.Equal(Y + 0.12f, hero.hurt_effect.transform.position.y, 4);
        Assert.True(hero.defined.activeSelf);
        // The hero is stunned through 18 frames of D, and on the next frame the sprite is off as
        // it blinks.
        Hold(18, KeyCode.D);
        Assert.Equal(0, X);
        Levels.Play(1);
        Assert.False(hero.GetComponent<SpriteRenderer>().enabled);
        Touch(hero, Thing("enemy"));
        Assert.Equal(9, hero.hp);
        // Ten frames on, the effect is destroyed and movement returns. 80 more frames end
        // invincibility with the sprite shown.
        Levels.Play(10);
        Assert.True(hero.hurt_effect == null);
        Hold(1, KeyCode.D);
        Assert.NotEqual(0, X);
        Levels.Play(80);
        Assert.False(hero.defined.activeSelf);
        Assert.True(hero.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void TheHeroDiesAtZeroHpOrOnGroundDeathAndTheSceneChangesTwoSecondsLater()
    {
        // There is one pass per cause, hp set to 0 or a ground_death touch, and each runs on a
        // fresh level.
        foreach (var fall in new[] { false, true })
        {
            if (fall) Touch(hero, Thing("ground_death"));
            else hero.hp = 0;
            var y = Y;
            // One frame removes the hero and leaves an effect 0.1 above its spot, and the scene
            // changes on frame 100.
            Levels.Play(1);
            Assert.True(hero == null);
            Assert.Equal(y + 0.1f, GameObject.FindGameObjectWithTag("effect").transform.position.y, 4);
            Levels.Play(98);
            Assert.Null(Scene);
            Levels.Play(1);
            Assert.Equal("changescene", Scene);
            Engine.Reset();
            hero = Levels.RokeMan();
            Levels.Play(1);
        }
    }

    [Fact]
    public void BlocksAppearInTurnEveryThreeSecondsInAZoneAndLastFour()
    {
        var game = GameObject.FindGameObjectWithTag("GameController").GetComponent<RokeManGameControll>();
        // Blocks are ground-tagged objects carrying zhuankuai, which keeps the level's own ground
        // out of the count.
        GameObject[] Blocks() => All("ground").Where(o => o.GetComponent<zhuankuai>() != null).ToArray();
        var zone = Thing("Position");
        Enter(hero, zone);
        // After entering the Position zone there is no block at 148 frames and one at tran1[0] by
        // 152, about three seconds.
        Levels.Play(148);
        Assert.Empty(Blocks());
        Levels.Play(4);
        Assert.Equal(game.tran1[0].position.x, Assert.Single(Blocks()).transform.position.x);
        // The next spot comes 150 frames on, and 200 frames after it appeared the first block is
        // gone.
        Levels.Play(150);
        Assert.Equal(game.tran1[1].position.x, Blocks()[1].transform.position.x);
        Levels.Play(50);
        Assert.Equal(game.tran1[1].position.x, Assert.Single(Blocks()).transform.position.x);
        Leave(hero, zone);
        Levels.Play(200);
        Assert.Empty(Blocks());
        Enter(hero, Thing("Location"));
        Levels.Play(152);
        var block = Assert.Single(Blocks());
        Assert.Equal(game.tran2[0].position.x, block.transform.position.x);
        // toNoBox and toBox switch the block's box collider off and on.
        block.SendMessage("toNoBox");
        Assert.False(block.GetComponent<BoxCollider2D>().enabled);
        block.SendMessage("toBox");
        Assert.True(block.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void TheCameraFollowsRightUntilAStopLeftWhileRidingDownAndShowsTheBorderBehind()
    {
        var follow = hero.GetComponent<CmaerFollow>();
        var cam = follow.camera.transform;
        // With the hero one unit right, the camera gains 0.016 a frame, reaching 0.16 in ten.
        Move(1);
        Levels.Play(10);
        Assert.Equal(0.16f, cam.position.x, 4);
        var stop = Thing("camera");
        Enter(follow.cam, stop);
        Levels.Play(5);
        Leave(follow.cam, stop);
        var zone = Thing("Location");
        Enter(hero, zone);
        Levels.Play(5);
        Assert.Equal(0.16f, cam.position.x, 4);
        Leave(hero, zone);
        // With the hero one unit left of the camera, the border collider turns on and the camera
        // does not follow.
        Move(-0.84f);
        Levels.Play(1);
        Assert.True(follow.border.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.16f, cam.position.x, 4);
        // On a flying platform the camera does follow left, 0.08 in five frames. Below it, the
        // camera drops to -0.1 in two frames and the border turns off.
        Enter(hero, Thing("fly_enemy", X));
        Levels.Play(5);
        Assert.Equal(0.08f, cam.position.x, 4);
        Move(0.1f, -1);
        Levels.Play(2);
        Assert.Equal(-0.1f, cam.position.y, 4);
        Assert.False(follow.border.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void AFlyingPlatformCarriesTheHeroUntilItLeaves()
    {
        var platform = Thing("fly_enemy", 0.5f, 0.1f);
        // The hero moves with the platform by the same 0.3 at once, with no frame played, until it
        // leaves.
        Enter(hero, platform);
        Assert.True(hero.ismove);
        platform.transform.position = new Vector3(0.8f, 0.1f, 0);
        Assert.Equal(0.3f, X, 4);
        Leave(hero, platform);
        Assert.False(hero.ismove);
        platform.transform.position = new Vector3(0, 0.1f, 0);
        Assert.Equal(0.3f, X, 4);
    }
}
