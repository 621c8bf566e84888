using TMPro;
using UnityEngine;
using Xunit;

// The stand-in's world is static: tests run one at a time, each on a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a scene would: each test wires the scripts' fields itself.
public abstract class World
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset gives each test an empty world.
    /// </summary>
    protected World() => Engine.Reset();

    protected static T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    protected static T Trigger<T>() where T : Component, new()
    {
        var t = Make<T>();
        t.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        return t;
    }

    protected static GameObject NewObject(bool active = true)
    {
        var go = new GameObject();
        go.SetActive(active);
        return go;
    }

    protected static TextMeshProUGUI Text() => Make<TextMeshProUGUI>();

    protected static GameObject Player(float gravity = 0)
    {
        var player = new GameObject("Player") { tag = "Player" };
        // Gravity defaults to zero so the player stays where it is placed unless a test asks
        // otherwise.
        player.AddComponent<Rigidbody2D>().gravityScale = gravity;
        player.AddComponent<BoxCollider2D>();
        return player;
    }

    protected static GameObject Stranger()
    {
        // Unlike Player, this object has no tag and no Rigidbody2D.
        var other = new GameObject("Ghost");
        other.AddComponent<BoxCollider2D>();
        return other;
    }
}
