using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Hold(int frames, params KeyCode[] keys)
    {
        foreach (var k in keys) Input.Press(k);
        Levels.Play(frames);
        foreach (var k in keys) Input.Release(k);
    }

    // An object with a collider, tagged and named alike.
    protected static Collider2D Thing(string tag, float x = 0, float y = 0) => Levels.Make(tag, tag, x, y).AddComponent<BoxCollider2D>();

    protected static void Touch(Component target, Component other) => target.SendMessage("OnCollisionEnter2D", new Collision2D(other.gameObject));

    protected static void Enter(Component target, Component other) => target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    protected static GameObject[] All(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static quanyecha Quanyecha(Transform camera, float x)
    {
        var o = Levels.Make("quanyecha", "enemy", x, 0);
        o.AddComponent<Animator>();
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<BoxCollider2D>();
        var q = o.AddComponent<quanyecha>();
        q.camera = camera;
        q.death = Levels.Prefab("effect", "effect");
        q.death_ = o.transform;
        return q;
    }
}
