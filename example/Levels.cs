/*
 * Sets up a whole level in code and then drives it frame by frame. Title, Virus and RokeMan each
 * create the objects a level needs, attach the game's scripts and fill those scripts' public
 * fields with child points, audio sources and inactive prefabs; Virus and RokeMan finish with
 * Ground. Hold and Play are the driving side: Hold presses keys for a run of Play frames, and Play
 * steps the engine and then checks the active player against the ground's height. The static
 * ground and touched fields carry that contact between calls, so a landing or a lift-off is
 * reported once, however many frames it lasts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each level as its scene would, with the real classes wired as their fields ask, and stands in for
/// the one piece of physics the levels need: a flat ground that the player lands on and leaves.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The floor made by Ground, at height 0. Before any level calls Ground it is null, and once
    /// Engine.Reset has removed it, it compares equal to null; in both cases Play skips the contact
    /// check.
    /// </summary>
    static GameObject ground;
    /// <summary>
    /// The player that Play last reported as landed, or null while none is on the ground.
    /// </summary>
    static GameObject touched;

    /// <summary>
    /// Offsets are taken from the parent's world position, or from the origin when there is no
    /// parent. For example, a border made at x -1 under a camera at (3, 0) lands at (2, 0). The
    /// angle is a turn about z in degrees.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, Transform parent = null, float angle = 0)
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set before the position because the position setter subtracts the parent's
        // position. Here that leaves exactly (x, y) as the stored offset.
        o.transform.parent = parent;
        o.transform.position = (parent == null ? new Vector3() : parent.position) + new Vector3(x, y, 0);
        o.transform.rotation = Quaternion.Euler(0, 0, angle);
        return o;
    }

    // A prefab is kept inactive, so that only its copies run.
    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        var o = Make(name, tag);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// A plain untagged marker. With a null parent its x and y are world coordinates, as for
    /// RokeMan's tran points.
    /// </summary>
    static Transform Point(Transform parent, string name, float x, float y, float angle = 0) => Make(name, "Untagged", x, y, parent, angle).transform;

    static void Ground()
    {
        ground = Make("ground", "ground");
        ground.AddComponent<BoxCollider2D>();
        // Clearing the record means a player already at or below height 0 in the new level gets a
        // landing on the first Play frame.
        touched = null;
    }

    // The parts that the scripts of a moving body ask for.
    public static GameObject Body(GameObject o)
    {
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<Animator>();
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    /// <summary>
    /// Builds only the title object with its script, a sprite child half a unit below it and an
    /// audio source. No ground is made here, so Play's contact check runs only if an earlier level
    /// left one.
    /// </summary>
    public static start Title()
    {
        var title = Make("start");
        var s = title.AddComponent<start>();
        s.ready = Make("ready", "Untagged", 0, -0.5f, title.transform);
        s.ready.AddComponent<SpriteRenderer>();
        s.r = title.AddComponent<AudioSource>();
        return s;
    }

    public static GameControll Virus()
    {
        var camera = Make("Main Camera", "MainCamera");
        var follow = camera.AddComponent<CameraFallow>();
        // The wall-tagged border sits one unit left of the camera and moves with it as its child;
        // it starts inactive.
        follow.border = Make("border", "wall", -1, 0, camera.transform);
        follow.border.AddComponent<BoxCollider2D>();
        follow.border.SetActive(false);
        var game = camera.AddComponent<GameControll>();
        game.relife = Make("relife", "Untagged", -0.5f, 0, camera.transform);
        // Eleven Image objects in a row at height 0.9 relative to the camera. Slot i sits at x -1
        // + 0.1 × i, so slot 0 is at -1 and slot 10 is at 0.
        game.L = new Image[11];
        for (var i = 0; i < game.L.Length; i++)
            game.L[i] = Make("life " + i, "Untagged", -1 + 0.1f * i, 0.9f, camera.transform).AddComponent<Image>();
        // The player is an inactive prefab, so FindGameObjectWithTag, and therefore Play, ignores
        // it. Only an active copy of it can be found as the player.
        var player = Body(Prefab("player", "player"));
        var p = player.AddComponent<PlayerControll>();
        p.h = 0.5f;
        p.death = player.AddComponent<AudioSource>();
        p.groundVoice = player.AddComponent<AudioSource>();
        var t = player.transform;
        // Muzzle points: each z angle turns the point's x axis, so 0 aims right, 180 left, 45
        // up-right, 90 up and -90 down. Each left point mirrors its right point's x offset.
        p.gun_right = Point(t, "gun_right", 0.1f, 0.05f);
        p.gun_left = Point(t, "gun_left", -0.1f, 0.05f, 180);
        p.gun_right_up = Point(t, "gun_right_up", 0.08f, 0.12f, 45);
        p.gun_left_up = Point(t, "gun_left_up", -0.08f, 0.12f, 135);
        p.gun_right_down = Point(t, "gun_right_down", 0.08f, -0.02f, -45);
        p.gun_left_down = Point(t, "gun_left_down", -0.08f, -0.02f, -135);
        p.gun_up_right = Point(t, "gun_up_right", 0.03f, 0.16f, 90);
        p.gun_up_left = Point(t, "gun_up_left", -0.03f, 0.16f, 90);
        p.gun_down_right = Point(t, "gun_down_right", 0.1f, -0.05f);
        p.gun_down_left = Point(t, "gun_down_left", -0.1f, -0.05f, 180);
        p.gun_jump_down = Point(t, "gun_jump_down", 0, -0.1f, -90);
        p.defined = Make("defined", "defined", 0, 0, t);
        p.defined.AddComponent<CircleCollider2D>();
        p.defined.AddComponent<defined>();
        // The shot prefab is inactive as well. Its speed of 0.05 is per frame: the bullet test
        // finds a shot 0.1 along after two steps.
        p.bullet = Prefab("bullet", "bullet");
        p.bullet.AddComponent<SpriteRenderer>();
        p.bullet.AddComponent<CircleCollider2D>();
        var b = p.bullet.AddComponent<bullet>();
        b.speed = 0.05f;
        b.destory = p.bullet.AddComponent<AudioSource>();
        game.player_profeb = player;
        // The method returns the game script rather than a player, because at this point the
        // player exists only as a prefab.
        Ground();
        return game;
    }

    /// <summary>
    /// Unlike Virus, the hero is made active and tagged player, so Play finds it from the first
    /// frame; the method returns the hero's script.
    /// </summary>
    public static RokeManControll RokeMan()
    {
        var camera = Make("Main Camera", "MainCamera");
        var border = Make("border", "wall", -1, 0, camera.transform);
        // Here the border object stays active but its collider is switched off. As in Virus, it
        // sits one unit left of the camera.
        border.AddComponent<BoxCollider2D>().enabled = false;
        var fly = Make("fly", "Untagged", 1, 0, camera.transform);
        fly.AddComponent<BoxCollider2D>();
        var hero = Body(Make("hero", "player"));
        var h = hero.AddComponent<RokeManControll>();
        var t = hero.transform;
        h.gun_right = Point(t, "gun_right", 0.1f, 0.05f);
        h.gun_left = Point(t, "gun_left", -0.1f, 0.05f, 180);
        h.gun_right_jump = Point(t, "gun_right_jump", 0.1f, 0.1f);
        h.gun_left_jump = Point(t, "gun_left_jump", -0.1f, 0.1f, 180);
        h.liftTransform = Point(t, "liftTransform", 0, 0.15f);
        // The hero's shield child is tagged wudi, and its script is handed the hero directly
        // through player.
        h.defined = Make("defined", "wudi", 0, 0, t);
        h.defined.AddComponent<CircleCollider2D>();
        h.defined.AddComponent<wudi>().player = hero;
        h.onGround = hero.AddComponent<AudioSource>();
        h.hurtmusic = hero.AddComponent<AudioSource>();
        // This shot prefab carries an Animator but no renderer, and its F_bullet speed is 0.04 per
        // frame.
        h.prefab_bullet = Prefab("bullet", "bullet");
        h.prefab_bullet.AddComponent<Animator>();
        h.prefab_bullet.AddComponent<CircleCollider2D>();
        h.prefab_bullet.AddComponent<F_bullet>().speed = 0.04f;
        h.prefab_hurt = Prefab("hurt");
        var follow = hero.AddComponent<CmaerFollow>();
        follow.camera = camera;
        follow.border = border;
        follow.cam = fly.AddComponent<Fly>();
        follow.player = h;
        // The level's game script lives on its own object tagged GameController, not on the camera
        // as in Virus.
        var game = Make("GameControll", "GameController").AddComponent<RokeManGameControll>();
        game.player = h;
        // zhuankuai copies are tagged ground like the floor, but Play's contact check uses only
        // the ground field.
        game.zhuankuai = Prefab("zhuankuai", "ground");
        game.zhuankuai.AddComponent<BoxCollider2D>();
        game.zhuankuai.AddComponent<Animator>();
        game.zhuankuai.AddComponent<zhuankuai>();
        // These are world-space points, not children. tran1 holds three points stepping 0.3 across
        // and 0.2 up from (1, 0.2); tran2 holds two from (3, 0.2).
        game.tran1 = new[] { Point(null, "tran1 0", 1, 0.2f), Point(null, "tran1 1", 1.3f, 0.4f), Point(null, "tran1 2", 1.6f, 0.6f) };
        game.tran2 = new[] { Point(null, "tran2 0", 3, 0.2f), Point(null, "tran2 1", 3.3f, 0.4f) };
        game.prefab_death = Prefab("death", "effect");
        game.prefab_death.AddComponent<death>();
        Ground();
        return h;
    }

    // Holds the keys through the frames, then releases them.
    public static void Hold(int frames, params KeyCode[] keys)
    {
        // Press marks a key as freshly pressed only if it is not already held, and the engine
        // reports that as GetKeyDown in the first stepped frame only. Releasing the keys after the
        // run lets a later Hold of the same key count as a new press.
        foreach (var k in keys) Input.Press(k);
        Play(frames);
        foreach (var k in keys) Input.Release(k);
    }

    // Runs frames; after each one the player lands on the ground when at or below its height, and leaves it
    // when it rises above.
    public static void Play(int frames)
    {
        // Example: a player at y 0.1 falls to -0.02 in a frame, so below is true and touched is
        // null, and OnCollisionEnter2D goes out. While it stays at or below 0 nothing more is
        // sent. When it rises to 0.05, OnCollisionExit2D goes out and touched clears.
        for (var n = 0; n < frames; n++)
        {
            Engine.Step();
            var player = GameObject.FindGameObjectWithTag("player");
            // With no active player, touched keeps its value. A different player found later still
            // differs from it, so that player's first landing is sent.
            if (player == null || ground == null) continue;
            // Only heights are compared: a player anywhere along x counts as on the ground, and a
            // height of exactly 0 counts as below.
            var below = player.transform.position.y <= ground.transform.position.y;
            if (below && touched != player)
                player.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
            else if (!below && touched == player)
                player.SendMessage("OnCollisionExit2D", new Collision2D(ground));
            touched = below ? player : null;
        }
    }
}
