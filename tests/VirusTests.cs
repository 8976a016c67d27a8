/*
 * Builds the run-and-gun level and checks its player, camera, boss and music against positions and
 * frame counts traced from held keys and hand-sent collisions. The boss and music tests add their
 * objects with Spawn, whose prefab instances carry tags such as Boss.UFO.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The run-and-gun level as the example builds it; GameControll has put the player in and it has started.
public class VirusTests : EngineTest
{
    readonly GameControll game;
    readonly CameraFallow camera;

    public VirusTests()
    {
        game = Levels.Virus();
        camera = game.GetComponent<CameraFallow>();
        // Two frames let GameControll put the player in, with its spawn shield up.
        Levels.Play(2);
    }

    PlayerControll P => game.player.GetComponent<PlayerControll>();
    Animator Ani => P.GetComponent<Animator>();
    SpriteRenderer Sprite => P.GetComponent<SpriteRenderer>();
    Collider2D Body => P.GetComponent<Collider2D>();
    float X => P.transform.position.x;
    float Y => P.transform.position.y;

    [Fact]
    public void DAndAMoveAndFlipWhileWAndSAim()
    {
        var x = X;
        Hold(10, KeyCode.D, KeyCode.W);
        // 0.1 in ten frames is 0.01 a frame, and W does not slow it.
        Assert.Equal(x + 0.1f, X, 4);
        Assert.False(Sprite.flipX);
        Assert.Equal(1, Ani.GetFloat("run"));
        Assert.Equal(0, Ani.GetFloat("idol"));
        Hold(5, KeyCode.A, KeyCode.S);
        // Five frames of A take back 0.05 and flip the sprite. run follows facing, and S drops
        // idol to -1.
        Assert.Equal(x + 0.05f, X, 4);
        Assert.True(Sprite.flipX);
        Assert.Equal(-1, Ani.GetFloat("run"));
        Assert.Equal(-1, Ani.GetFloat("idol"));
    }

    [Fact]
    public void KFollowsTheArcUntilALandingOnGround()
    {
        var y = Y;
        P.groundVoice.Stop();
        Hold(10, KeyCode.K);
        // Ten frames of K rise 0.375, ten more reach the 0.5 peak, and 22 more land.
        Assert.Equal(y + 0.5f * 0.5f * 1.5f, Y, 4);
        Levels.Play(10);
        Assert.Equal(y + 0.5f, Y, 4);
        Assert.False(P.groundVoice.isPlaying);
        Levels.Play(22);
        Assert.False(P.isjump);
        Assert.True(P.groundVoice.isPlaying);
        var landed = Y;
        Levels.Play(5);
        Assert.Equal(landed, Y);
    }

    [Fact]
    public void PlatformsAboveAreUntaggedAndSPlusKDropsThroughAGroundPlatformButJumpsOnGroundNoDown()
    {
        // Ground above the player is untagged on contact, and a piece at its feet is tagged
        // ground.
        var above = Thing("ground", X, Y + 0.1f);
        Touch(P, above);
        Assert.Equal("Untagged", above.tag);
        var platform = Thing("Untagged", X, Y);
        Touch(P, platform);
        Assert.Equal("ground", platform.tag);
        // With the platform as the only footing, S and K drop through it instead of jumping. On
        // groundNoDown they jump, and no collision stays ignored.
        Separate(P, GameObject.FindGameObjectWithTag("ground").transform);
        Hold(1, KeyCode.S, KeyCode.K);
        Assert.True(Physics2D.GetIgnoreCollision(platform, Body));
        Assert.False(P.isjump);
        var noDown = Thing("groundNoDown", X, Y);
        Touch(P, noDown);
        Hold(1, KeyCode.S, KeyCode.K);
        Assert.True(P.isjump);
        Assert.False(Physics2D.GetIgnoreCollision(noDown, Body) || Physics2D.GetIgnoreCollision(platform, Body));
    }

    [Fact]
    public void JFiresAgainWhileHeldFromTheGunForFacingAndAim()
    {
        // Nine held frames give a second shot.
        Hold(9, KeyCode.J);
        Assert.Equal(2, All("bullet").Length);
        var cases = new[]
        {
            (new[] { KeyCode.A }, P.gun_left),
            (new[] { KeyCode.D, KeyCode.W }, P.gun_right_up),
            (new[] { KeyCode.S }, P.gun_down_right),
        };
        foreach (var (keys, gun) in cases)
        {
            // An idle frame releases J, and each shot takes its gun's position and rotation.
            Levels.Play(1);
            Hold(1, keys.Append(KeyCode.J).ToArray());
            var shot = All("bullet").Last().transform;
            Assert.Equal(gun.position.x, shot.position.x, 4);
            Assert.Equal(gun.position.y, shot.position.y, 4);
            Assert.Equal(gun.rotation, shot.rotation);
        }
        // In the air, S and J fire from gun_jump_down.
        Hold(5, KeyCode.K);
        Hold(1, KeyCode.S, KeyCode.J);
        Assert.Equal(P.gun_jump_down.position.x, All("bullet").Last().transform.position.x, 4);
        Assert.Equal(P.gun_jump_down.rotation, All("bullet").Last().transform.rotation);
    }

    [Fact]
    public void TheSpawnShieldBlinksAndSparesThePlayerForTwoSeconds()
    {
        var hidden = false;
        // Blinking hides the sprite at least once in six frames.
        for (var i = 0; i < 6; i++)
        {
            Levels.Play(1);
            hidden |= !Sprite.enabled;
        }
        Assert.True(hidden);
        Assert.True(P.defined.activeSelf);
        // An enemy touched during the shield does not kill, and about a hundred frames in, the
        // shield and blinking end.
        Touch(P, Thing("enemy", X + 0.2f));
        Levels.Play(1);
        Assert.False(P.isdeath);
        Levels.Play(95);
        Assert.False(P.defined.activeSelf);
        Assert.True(Sprite.enabled);
    }

    [Fact]
    public void AnEnemyKillsTheUnshieldedPlayerWhoIsRemovedTwoSecondsLater()
    {
        // 105 frames put the player past the shield.
        Levels.Play(105);
        var player = P;
        var enemy = Thing("enemy", X + 0.2f);
        Touch(player, enemy);
        Hold(1, KeyCode.D);
        var x = X;
        Assert.True(Ani.GetBool("IsDeath"));
        // The player is knocked up and away from the enemy on its right, which it no longer
        // collides with.
        Assert.Equal(new Vector2(-0.6f, 2), player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(player.death.isPlaying);
        Assert.True(Physics2D.GetIgnoreCollision(enemy, Body));
        // Input is ignored once the player is dead, and removal comes 100 frames after the touch.
        Hold(10, KeyCode.D, KeyCode.K);
        Assert.Equal(x, X);
        RemovedAfter(89, player);
    }

    [Fact]
    public void FinishKillsThroughTheShieldAndPastTheLastLifeTheDeathSceneLoads()
    {
        // No lives are left. stderr is captured so that any error written there fails the test.
        game.hp = -1;
        var player = P;
        var log = new StringWriter();
        System.Console.SetError(log);
        // Finish kills through the shield, and because it lies to the left, it pushes the player
        // right.
        Touch(player, Thing("Finish", X - 0.2f));
        Levels.Play(149);
        Assert.Empty(log.ToString());
        Assert.True(player.isdeath);
        Assert.Equal(new Vector2(0.6f, 2), player.GetComponent<Rigidbody2D>().velocity);
        // death loads on frame 150 with the dead player still there, and Respawn then loads relife
        // at once.
        Assert.Null(Scene);
        Levels.Play(1);
        Assert.Equal("death", Scene);
        Assert.True(player != null);
        Touch(player, Thing("Respawn"));
        Assert.Equal("relife", Scene);
    }

    [Fact]
    public void AGonePlayerIsReplacedAtRelifeWithALifeLessAndItsIconRemoved()
    {
        var first = game.player;
        Assert.Equal(9, game.hp);
        var log = new StringWriter();
        System.Console.SetError(log);
        // On the next frame the life icon at index 9 is gone and index 8 stays.
        Touch(P, Thing("Finish"));
        Levels.Play(1);
        Assert.True(game.L[9] == null);
        Assert.True(game.L[8] != null);
        // 101 frames in, a new player stands at relife's x, moving right at 1, with one life less.
        Levels.Play(100);
        Assert.True(first == null);
        Assert.Empty(log.ToString());
        Assert.True(game.player != null);
        Assert.Equal(8, game.hp);
        Assert.Equal(game.relife.transform.position.x, X);
        Assert.Equal(new Vector2(1, 0), game.player.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void TheCameraScrollsAfterThePlayerShowsTheBorderStopsAtABorderAndFindsTheNextPlayer()
    {
        var cam = camera.transform;
        // The camera gains 0.01 a frame toward the player, reaching 0.1 in ten.
        P.transform.position = new Vector3(0.5f, 0, 0);
        Levels.Play(10);
        Assert.Equal(0.1f, cam.position.x, 4);
        Assert.False(camera.border.activeSelf);
        // A player left of the camera shows the border.
        P.transform.position = new Vector3(-1, 0, 0);
        Levels.Play(1);
        Assert.True(camera.border.activeSelf);
        P.transform.position = new Vector3(1, 0, 0);
        // A border trigger halts the camera while the player is still a unit ahead.
        Enter(camera, Thing("border"));
        Levels.Play(10);
        Assert.Equal(0.1f, cam.position.x, 4);
        // After a death, the camera takes up the replacement player.
        camera.ismove = true;
        Touch(P, Thing("Finish"));
        Levels.Play(105);
        Assert.Same(game.player, camera.player);
    }

    [Fact]
    public void TheBossIsHurtNearTheCameraKeepsOneUfoAndItsDeathFreesTheCameraAndTheBorder()
    {
        // The boss is spawned far from the camera with hp 2 and no UFO, and a bullet there changes
        // nothing.
        var boss = Spawn<Boss>("enemy", 3);
        var ani = boss.GetComponent<Animator>();
        ani.enabled = false;
        var body = boss.GetComponent<BoxCollider2D>();
        boss.c = camera;
        boss.hp = 2;
        boss.ufo = null;
        var wall = Thing("wall", 3.5f);
        wall.gameObject.AddComponent<border>().b = boss;
        Levels.Play(1);
        Enter(boss, Thing("bullet"));
        Assert.Equal(2, boss.hp);
        Assert.False(ani.enabled);
        // Near the camera the animator wakes with IsLife.
        boss.transform.position = new Vector3(0.5f, 0, 0);
        Levels.Play(1);
        Assert.True(ani.enabled);
        Assert.True(ani.GetBool("IsLife"));
        // gun_ fires one Boss.bullet. U keeps a single UFO and makes another only once the old one
        // is destroyed.
        boss.SendMessage("gun_");
        Assert.Single(All("Boss.bullet"));
        boss.SendMessage("U");
        boss.SendMessage("U");
        Assert.Single(All("Boss.UFO"));
        Object.Destroy(boss.ufo);
        Levels.Play(1);
        boss.SendMessage("U");
        Assert.Single(All("Boss.UFO"));
        // At a border, two bullets kill the boss. The camera moves again, the blast plays, the
        // colliders go off, and the boss is gone 250 frames later.
        Enter(camera, Thing("border"));
        Enter(boss, Thing("bullet"));
        Enter(boss, Thing("bullet"));
        Assert.True(camera.ismove);
        Assert.True(boss.baozha.isPlaying);
        Assert.False(body.enabled);
        Levels.Play(1);
        Assert.False(wall.enabled);
        RemovedAfter(249, boss);
    }

    [Fact]
    public void MusicTurnsToTheBossTrackAndThenToTheLastWithSuccessFiveSecondsAfterItDies()
    {
        // bgm1 plays alone until the boss nears the camera, and then bgm2 takes over.
        var q = Spawn<quanyecha>("enemy", 3);
        var o = Levels.Make("music");
        var music = o.AddComponent<BGM>();
        music.bgm1 = o.AddComponent<AudioSource>();
        music.bgm2 = o.AddComponent<AudioSource>();
        music.bgm3 = o.AddComponent<AudioSource>();
        music.boss = q;
        Levels.Play(1);
        Assert.True(music.bgm1.enabled);
        Assert.False(music.bgm2.enabled || music.bgm3.enabled);
        q.transform.position = new Vector3(0.5f, 0, 0);
        Levels.Play(1);
        Assert.False(music.bgm1.enabled);
        Assert.True(music.bgm2.enabled);
        // One hit kills it. bgm3 follows a frame later, and success loads 250 frames after the
        // hit.
        q.hp = 1;
        Enter(q, Thing("bullet"));
        Levels.Play(1);
        Assert.False(music.bgm2.enabled);
        Assert.True(music.bgm3.enabled);
        Levels.Play(248);
        Assert.Null(Scene);
        Levels.Play(1);
        Assert.Equal("success", Scene);
    }
}
