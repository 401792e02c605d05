/*
 * Helpers that build what a scene holds and play it frame by frame through UnityHost. Reset clears
 * the host scene and the game's static state, fixes the random seed, and registers a plain Zombie
 * asset for each type id. The other helpers create nodes, connections, roots, heroes, props and
 * waves on new GameObjects, which join UnityHost.scene when constructed. ShowCountProp counts Show
 * calls in a static field. Log captures Console.Error while an action runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps static lists, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds what a scene would hold and plays it through the Unity stand-in.
/// </summary>
static class Scene
{
    public static void Reset()
    {
        UnityHost.ClearScene();
        StgZombieBornDealer.zombies.Clear();
        StgZombieBornDealer.hpMul = 1f;
        ZombieTarget.targets.Clear();
        LogicRoot.bossInstance = null;
        // A fixed seed makes the random routing and the random wave counts asserted in the tests
        // repeatable.
        Random.InitState(7);
        // The loop stops at the first id for which GetZombieType returns null, so only ids from 0
        // up to the first gap get an asset.
        for (int id = 0; ZombieTypeManager.GetZombieType(id) != null; id++)
        {
            UnityHost.AddAsset("Zombie/" + ZombieTypeManager.GetZombieType(id).name, new GameObject("Zombie"));
        }
    }

    public static void Play(int frames, float deltaTime)
    {
        for (int i = 0; i < frames; i++)
        {
            UnityHost.PlayFrame(deltaTime);
        }
    }

    public static T Node<T>() where T : LogicNode, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public static CConnection Connect(LogicNode from, LogicNode to)
    {
        CConnection conn = new CConnection();
        conn.from = from;
        conn.to = to;
        from.outconnections.Add(conn);
        to.inconnections.Add(conn);
        return conn;
    }

    public static LogicRoot Root(params LogicNode[] nodes)
    {
        LogicRoot root = new GameObject("LogicRoot").AddComponent<LogicRoot>();
        // The root only receives the nodes; connections between them are made separately with
        // Connect.
        root.nodes.AddRange(nodes);
        return root;
    }

    public static HeroController Hero(params StgEventAbs[] events)
    {
        HeroController hero = new GameObject("Hero").AddComponent<HeroController>();
        hero.events.AddRange(events);
        return hero;
    }

    public static T Prop<T>(string name) where T : StgPrefabAbs, new()
    {
        GameObject prefab = new GameObject(name);
        T prop = prefab.AddComponent<T>();
        // Props are stored under "Item/" plus their name, the same prefix the tests use for bare
        // assets.
        UnityHost.AddAsset("Item/" + name, prefab);
        return prop;
    }

    public static List<T> Find<T>() where T : Object
    {
        // Only components on active GameObjects are returned, as FindObjectsOfType searches.
        return new List<Object>(Object.FindObjectsOfType(typeof(T))).ConvertAll(o => (T)o);
    }

    public static StgZombieWave Wave(int type, int behaviour, int count)
    {
        StgZombieWave wave = new StgZombieWave();
        wave.type = type;
        wave.behaviour = behaviour;
        // Min and max are set equal so the wave spawns exactly count zombies.
        wave.minCount = count;
        wave.maxCount = count;
        return wave;
    }
}

/// <summary>
/// A prop that counts how often it is shown, and then acts as a base prop.
/// </summary>
public class ShowCountProp : StgPrefabAbs
{
    public static int shown;

    public override void Show()
    {
        shown++;
        base.Show();
    }
}

static class Log
{
    /// <summary>
    /// What Debug.LogError printed while the action ran.
    /// </summary>
    public static string Errors(System.Action action)
    {
        System.IO.StringWriter writer = new System.IO.StringWriter();
        System.IO.TextWriter old = System.Console.Error;
        System.Console.SetError(writer);
        try
        {
            action();
        }
        finally
        {
            // The original error writer is restored even when the action throws.
            System.Console.SetError(old);
        }
        return writer.ToString();
    }
}
