// The start: plays a small level under the Unity stand-in. It does Unity's part only (the assets,
// the scene, the frames and the player's moves and shots) and prints what the game does.
using System.Collections.Generic;
using UnityEngine;

class Program
{
    static void Print(string text)
    {
        System.Console.WriteLine("[{0,5:F1}s] {1}", Time.time, text);
    }

    static StgZombieWave Wave(int type, int behaviour, int count, Vector3 position)
    {
        StgZombieWave wave = new StgZombieWave();
        wave.type = type;
        wave.behaviour = behaviour;
        wave.minCount = count;
        wave.maxCount = count;
        wave.minInterval = 0.5f;
        wave.maxInterval = 1f;
        wave.range = 2f;
        wave.position = position;
        return wave;
    }

    static T Event<T>(bool isBlock, float delay) where T : StgEventAbs, new()
    {
        T stgEvent = new T();
        stgEvent.isBlock = isBlock;
        stgEvent.delay = delay;
        stgEvent.PrefabBornName = "Crate";
        return stgEvent;
    }

    static void Connect(LogicNode from, LogicNode to)
    {
        CConnection conn = new CConnection();
        conn.from = from;
        conn.to = to;
        from.outconnections.Add(conn);
        to.inconnections.Add(conn);
    }

    static void Main()
    {
        // Seeding makes every Random.Range draw, and so the wave counts, intervals and spawn spots
        // the pools pick, come out the same on each run.
        Random.InitState(1);

        // Blank placeholder prefabs where the asset folders would hold the art.
        foreach (int type in new int[] { 0, 3 })
        {
            // The name is read straight off the table item, so ids 0 and 3 must be rows of
            // ZombieTable.csv; it becomes the asset path, such as "Zombie/" plus the type's name.
            string name = ZombieTypeManager.GetZombieType(type).name;
            // AddAsset takes the object out of the scene, so it only serves as a prefab that
            // Resources.Load finds under this path.
            UnityHost.AddAsset("Zombie/" + name, new GameObject(name));
        }
        GameObject crate = new GameObject("Crate");
        crate.AddComponent<StgPrefabAbs>();
        UnityHost.AddAsset("Item/Crate", crate);

        // The level as its scene holds it.
        new GameObject("ZombieTarget").AddComponent<ZombieTarget>();

        // The three events must be in the list before the first PlayFrame, because
        // HeroController.Start runs on that frame and starts only the event at index 0.
        HeroController hero = new GameObject("Hero").AddComponent<HeroController>();
        StgEventPrefabBorn propEvent = Event<StgEventPrefabBorn>(false, 0.5f);
        propEvent.PrefabBornPosition = new Vector3(2f, 0f, 2f);
        // A blocking event with two type-0 zombies of behaviour 2; a StgZombieBornDealer with
        // isBlock holds the queue until all its zombies are killed.
        StgEventPrefabBornZombie cageEvent = Event<StgEventPrefabBornZombie>(true, 1f);
        cageEvent.PrefabBornPosition = new Vector3(-3f, 0f, 4f);
        cageEvent.waves.Add(Wave(0, 2, 2, new Vector3(-3f, 0f, 6f)));
        // Last in the queue, so when its three dogs die the dealer's StartCurrentEvent call finds
        // currentEvent equal to the count and returns.
        StgEventZombieBorn dogEvent = Event<StgEventZombieBorn>(true, 1f);
        dogEvent.waves.Add(Wave(3, 20, 3, new Vector3(5f, 0f, 8f)));
        hero.events.Add(propEvent);
        hero.events.Add(cageEvent);
        hero.events.Add(dogEvent);

        Vector3 triggerPosition = new Vector3(0f, 0f, 30f);
        ZombieBornNode born = new GameObject("ZombieBornNode").AddComponent<ZombieBornNode>();
        born.isTrigger = true;
        born.triggerPosition = triggerPosition;
        born.waves.Add(Wave(0, 3, 3, new Vector3(0f, 0f, 36f)));
        ZombieCleanNode clean = new GameObject("ZombieCleanNode").AddComponent<ZombieCleanNode>();
        PrefabBornNode reward = new GameObject("PrefabBornNode").AddComponent<PrefabBornNode>();
        reward.prefabName = "Crate";
        reward.prefabPosition = triggerPosition;
        // Only born has no in-connection, so LogicRoot.Show begins it alone; clean and reward
        // start one after another as each node finishes through DoFinish.
        Connect(born, clean);
        Connect(clean, reward);
        LogicRoot root = new GameObject("LogicRoot").AddComponent<LogicRoot>();
        root.nodes.AddRange(new LogicNode[] { born, clean, reward });
        bool isGraphEnded = false;
        // LogicRoot.Update raises this once its processList runs empty, which ends the frame loop
        // below.
        root.endDelegate = delegate { isGraphEnded = true; };

        // Frames: the player waits at the start, then walks to the trigger, shooting the nearest zombie.
        Dictionary<MonoBehaviour, string> seen = new Dictionary<MonoBehaviour, string>();
        Dictionary<LogicNode, bool> nodeActive = new Dictionary<LogicNode, bool>();
        float shotTimer = 0f;
        // At 0.1 s a frame the run is capped at 1200 frames, 120 s of game time, if the graph
        // never ends.
        for (int frame = 0; frame < 1200 && !isGraphEnded; frame++)
        {
            UnityHost.PlayFrame(0.1f);

            List<MonoBehaviour> now = new List<MonoBehaviour>();
            foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                MonoBehaviour behaviour = (MonoBehaviour)found;
                now.Add(behaviour);
                // Logic nodes are left out here and reported by the node loop below instead.
                if (!seen.ContainsKey(behaviour) && !(behaviour is LogicNode))
                {
                    // The text is fixed on first sight, so the matching "-" line shows the
                    // position the object had when it appeared.
                    seen[behaviour] = behaviour.name + " (" + behaviour.GetType().Name + ") at " + behaviour.transform.position;
                    Print("+ " + seen[behaviour]);
                }
            }
            // The keys are copied because removing from the dictionary while enumerating it would
            // throw.
            foreach (MonoBehaviour behaviour in new List<MonoBehaviour>(seen.Keys))
            {
                if (!now.Contains(behaviour))
                {
                    Print("- " + seen[behaviour]);
                    seen.Remove(behaviour);
                }
            }
            foreach (LogicNode node in root.nodes)
            {
                bool wasActive;
                // Only an active-to-inactive change prints; a node's first frame just records its
                // state.
                if (nodeActive.TryGetValue(node, out wasActive) && wasActive && !node.isActive)
                {
                    Print("node " + node.name + " finished");
                }
                nodeActive[node] = node.isActive;
            }
            if (isGraphEnded)
            {
                Print("logic graph ended");
            }

            // After about 8 s the hero moves 0.4 units a frame; from the origin the 30 units to
            // the trigger take 75 frames, about 7.5 s.
            if (Time.time > 8f)
            {
                hero.transform.position = Vector3.MoveTowards(hero.transform.position, triggerPosition, 0.4f);
            }

            shotTimer += 0.1f;
            // The timer keeps growing while no zombie exists, so the first shot comes on the first
            // frame one is listed.
            if (shotTimer >= 0.5f && StgZombieBornDealer.zombies.Count > 0)
            {
                shotTimer = 0f;
                // The first zombie in the shared list is taken, whatever its distance from the
                // hero.
                ZombieAbs zombie = StgZombieBornDealer.zombies[0];
                Print("hero at " + hero.transform.position + " shoots " + zombie.name + " (hp " + zombie.hp + ")");
                // At 40 a shot, a zombie with hp 100 dies on the third shot (100, 60, 20, then
                // -20).
                zombie.Hurt(40f);
            }
        }
    }
}
