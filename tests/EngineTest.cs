using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Hold(int frames, params KeyCode[] keys) => Levels.Hold(frames, keys);

    // An object with a collider, tagged and named alike.
    protected static Collider2D Thing(string tag, float x = 0, float y = 0) => Levels.Make(tag, tag, x, y).AddComponent<BoxCollider2D>();

    protected static void Touch(Component target, Component other) => target.SendMessage("OnCollisionEnter2D", new Collision2D(other.gameObject));

    protected static void Separate(Component target, Component other) => target.SendMessage("OnCollisionExit2D", new Collision2D(other.gameObject));

    protected static void Enter(Component target, Component other) => target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    protected static GameObject[] All(string tag) => GameObject.FindGameObjectsWithTag(tag);

    // The object is still there after frames − 1 more frames, and gone after the next one.
    protected static void RemovedAfter(int frames, Object o)
    {
        Levels.Play(frames - 1);
        Assert.True(o != null);
        Levels.Play(1);
        Assert.True(o == null);
    }

    // An object with the parts the scripts ask for, and T wired as a scene's inspector would: a camera field gets the
    // main camera, other transforms the object's own, a sound its AudioSource, and a prefab a new inactive one with a
    // Rigidbody2D, tagged "Type.field".
    protected static T Spawn<T>(string tag, float x = 0, float y = 0) where T : MonoBehaviour, new()
    {
        var o = Levels.Body(Levels.Make(typeof(T).Name, tag, x, y));
        var sound = o.AddComponent<AudioSource>();
        var c = o.AddComponent<T>();
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        foreach (var f in typeof(T).GetFields())
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(Transform)) f.SetValue(c, f.Name.StartsWith("camera") ? camera : o.transform);
            if (f.FieldType == typeof(AudioSource)) f.SetValue(c, sound);
            if (f.FieldType != typeof(GameObject)) continue;
            var prefab = Levels.Prefab(f.Name, typeof(T).Name + "." + f.Name);
            prefab.AddComponent<Rigidbody2D>();
            f.SetValue(c, prefab);
        }
        return c;
    }
}
