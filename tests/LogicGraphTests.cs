/*
 * Tests the logic-graph nodes through the Scene helpers. Each test builds nodes on fresh
 * GameObjects, wires them with connections and hands them to a LogicRoot. It then plays frames
 * before checking spawned objects, the static zombie and target lists, and which nodes are active.
 * A few tests call Begin or DoFinish directly to check routing without playing frames. The
 * constructor resets the shared static state first, since the game and ShowCountProp keep static
 * lists and counters.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LogicGraphTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test. Without it,
    /// the scene, the zombie lists, the random seed and the static shown counter would carry over
    /// from earlier tests.
    /// </summary>
    public LogicGraphTests()
    {
        Scene.Reset();
        ShowCountProp.shown = 0;
    }

    [Fact]
    public void RootRunsGraphThroughSelectAllAndRaisesEnd()
    {
        // Scene.Prop registers each prop as an Item asset under the same names that the two
        // PrefabBornNodes are given.
        Scene.Prop<StgPrefabAbs>("A");
        Scene.Prop<StgPrefabAbs>("B");
        SelectNode select = Scene.Node<SelectNode>();
        // OR in mode does not wait for every in connection, unlike the default AND mode checked in
        // the next test.
        select.inType = SelectNode.IN.OR;
        PrefabBornNode a = Scene.Node<PrefabBornNode>();
        a.prefabName = "A";
        PrefabBornNode b = Scene.Node<PrefabBornNode>();
        b.prefabName = "B";
        Scene.Connect(select, a);
        Scene.Connect(select, b);
        LogicRoot root = Scene.Root(select, a, b);
        int ended = 0;
        root.endDelegate = () => ended++;

        // One frame of 0.1 s is enough for select to finish and put both targets on the root's
        // process list, in connection order.
        Scene.Play(1, 0.1f);
        Assert.Equal(new List<LogicNode>() { a, b }, root.processList);

        Scene.Play(3, 0.1f);
        // LogicRoot derives from StgPrefabAbs, since Scene.Prop accepts it, so the search also
        // returns the graph's own root object; the filter drops it by name.
        Assert.Equal(new string[] { "A(Clone)", "B(Clone)" }, Scene.Find<StgPrefabAbs>().ConvertAll(p => p.name).FindAll(n => n != "LogicRoot"));
        // endDelegate is raised once for the whole graph, not once for each of the three nodes.
        Assert.Equal(1, ended);
    }

    [Fact]
    public void SelectAndBeginsWhenEveryInConnectionHasArrivedThenCountsAgain()
    {
        SelectNode select = Scene.Node<SelectNode>();
        CConnection first = Scene.Connect(Scene.Node<SelectNode>(), select);
        CConnection second = Scene.Connect(Scene.Node<SelectNode>(), select);

        // In default AND mode, first alone is refused, a repeat of first adds nothing and a null
        // connection is not counted. Second then completes the set, so Begin returns true. The
        // count restarts afterwards, so second alone is refused and first completes the next set.
        Assert.False(select.Begin(first));
        Assert.False(select.Begin(first));
        Assert.False(select.Begin(null));
        Assert.True(select.Begin(second));
        Assert.False(select.Begin(second));
        Assert.True(select.Begin(first));
    }

    /// <summary>
    /// Finishes select so it routes to its out connections, then takes every started node back off
    /// the root's process list. Each call therefore returns only the nodes started by that call.
    /// </summary>
    private static List<LogicNode> Route(SelectNode select)
    {
        select.DoFinish();
        List<LogicNode> started = new List<LogicNode>(select.root.processList);
        foreach (LogicNode node in started)
        {
            node.RemoveFromList(ref select.root.processList);
        }
        return started;
    }

    [Fact]
    public void SelectRoutesByOutModeAndSkipsActiveTargets()
    {
        SelectNode select = Scene.Node<SelectNode>();
        PrefabBornNode[] targets = new PrefabBornNode[] { Scene.Node<PrefabBornNode>(), Scene.Node<PrefabBornNode>(), Scene.Node<PrefabBornNode>() };
        foreach (PrefabBornNode target in targets)
        {
            Scene.Connect(select, target);
        }
        Scene.Root(select).Show();
        int[] counts = new int[3];

        // The default out mode starts every target, but a target that is already active is skipped
        // rather than started again.
        Assert.Equal(targets, Route(select));
        targets[1].isActive = true;
        Assert.Equal(new LogicNode[] { targets[0], targets[2] }, Route(select));
        targets[1].isActive = false;

        // EveryWayGo starts one target per finish in turn: i = 0, 1, 2, 3 gives targets 0, 1, 2
        // and then 0 again.
        select.outType = SelectNode.OUT.EveryWayGo;
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(targets[i % 3], Route(select)[0]);
        }

        select.outType = SelectNode.OUT.Random;
        // These are 300 random picks under the fixed seed from Reset. Each target should get about
        // 100, and the test allows 70 to 130.
        for (int i = 0; i < 300; i++)
        {
            List<LogicNode> started = Route(select);
            Assert.Single(started);
            counts[System.Array.IndexOf(targets, started[0])]++;
        }
        Assert.All(counts, c => Assert.InRange(c, 70, 130));

        select.outType = SelectNode.OUT.Weighted;
        // The negative weight is replaced by 0.01, as asserted below. With weights 1, 3 and 0.01
        // (total 4.01), 400 draws expect about 100, 299 and 1. The ranges 70–130, 270–330 and 0–8
        // allow for that.
        select.weight = new List<float>() { 1f, 3f, -5f };
        counts = new int[3];
        for (int i = 0; i < 400; i++)
        {
            counts[System.Array.IndexOf(targets, Route(select)[0])]++;
        }
        Assert.Equal(0.01f, select.weight[2]);
        Assert.InRange(counts[0], 70, 130);
        Assert.InRange(counts[1], 270, 330);
        Assert.InRange(counts[2], 0, 8);
    }

    [Fact]
    public void PrefabBornNodeSpawnsAndShowsItemProp()
    {
        Scene.Prop<ShowCountProp>("Barrel");
        PrefabBornNode node = Scene.Node<PrefabBornNode>();
        node.prefabName = "Barrel";
        node.prefabPosition = new Vector3(1f, 2f, 3f);
        node.prefabRotation = new Vector3(0f, 90f, 0f);
        node.behaviour = "open";
        Scene.Root(node);

        // The clone takes the node's position, Euler angles and behaviour string, and its Show
        // runs exactly once.
        Scene.Play(1, 0.1f);

        ShowCountProp prop = Assert.Single(Scene.Find<ShowCountProp>());
        Assert.Equal(new Vector3(1f, 2f, 3f), prop.transform.position);
        Assert.Equal(new Vector3(0f, 90f, 0f), prop.transform.eulerAngles);
        Assert.Equal("open", prop.behaviour);
        Assert.Equal(1, ShowCountProp.shown);
    }

    [Fact]
    public void PrefabBornNodeGoesOnWithoutPrefabAndRefusesLogicRoot()
    {
        Scene.Prop<LogicRoot>("Graph");
        PrefabBornNode missing = Scene.Node<PrefabBornNode>();
        missing.prefabName = "Missing";
        PrefabBornNode graph = Scene.Node<PrefabBornNode>();
        graph.prefabName = "Graph";
        graph.behaviour = "run";
        Scene.Connect(missing, graph);
        LogicRoot root = Scene.Root(missing, graph);

        // After one frame, the node whose prefab has no asset is no longer among the active nodes,
        // so a missing prefab does not stall the graph.
        Scene.Play(1, 0.1f);
        Assert.DoesNotContain(missing, Scene.Find<PrefabBornNode>());
        // The second frame reaches graph, whose prefab holds a LogicRoot, and the error is logged.
        // Exactly one LogicRoot other than this graph's is found, its behaviour stays empty
        // instead of taking "run", and nothing is left to process.
        string errors = Log.Errors(() => Scene.Play(1, 0.1f));

        Assert.Contains("Can not contain logic root", errors);
        LogicRoot spawned = Assert.Single(Scene.Find<LogicRoot>().FindAll(r => r != root));
        Assert.Equal(string.Empty, spawned.behaviour);
        Assert.Empty(root.processList);
    }

    /// <summary>
    /// Makes a ZombieBornNode on its own GameObject, holding the given waves in order.
    /// </summary>
    private static ZombieBornNode Born(params StgZombieWave[] waves)
    {
        ZombieBornNode node = Scene.Node<ZombieBornNode>();
        node.waves.AddRange(waves);
        return node;
    }

    [Fact]
    public void ZombieBornNodeSpawnsWavesInTurnWithScaledHpThenGoesOn()
    {
        // There are two targets, near at the origin and far at x = 50. Spawned zombies are
        // expected to pick the nearer one.
        GameObject far = new GameObject("FarTarget");
        far.transform.position = new Vector3(50f, 0f, 0f);
        far.AddComponent<ZombieTarget>();
        ZombieTarget near = new GameObject("NearTarget").AddComponent<ZombieTarget>();
        StgZombieWave walkers = Scene.Wave(0, 2, 2);
        walkers.position = new Vector3(1f, 0f, 1f);
        ZombieBornNode node = Born(walkers, Scene.Wave(3, 20, 1));
        // isSetDiff makes the node scale spawned zombies' hp by hpAddValue, here 1.5, which the
        // test name and the hp checks below reflect.
        node.isSetDiff = true;
        node.hpAddValue = new BBFloat();
        node.hpAddValue.value = 1.5f;
        SelectNode next = Scene.Node<SelectNode>();
        Scene.Connect(node, next);
        Scene.Root(node, next);

        // After two frames only one walker exists and next is idle. The third frame brings the
        // total to three, the second walker and the single dog, and only then does next start.
        Scene.Play(2, 0.1f);
        ZombieAbs walker = Assert.Single(StgZombieBornDealer.zombies);
        Assert.False(next.isActive);
        Scene.Play(1, 0.1f);

        Assert.Equal(3, StgZombieBornDealer.zombies.Count);
        Assert.True(next.isActive);
        Assert.IsType<ZombieWalkerSlow>(walker);
        Assert.Equal("ZombieMan", walker.typeName);
        Assert.Equal(150f, walker.hp);
        // The spawn is lifted to y = 0.3 above the wave's position (1, 0, 1).
        Assert.Equal(new Vector3(1f, 0.3f, 1f), walker.transform.position);
        Assert.Same(near.transform, walker.target);
        Assert.IsType<ZombieDogWeak>(StgZombieBornDealer.zombies[2]);
        Assert.Equal(45f, StgZombieBornDealer.zombies[2].hp);

        node.hpAddValue.value = 0.01f;
        Assert.Equal(0.1f, node.hardValue);

        // Behaviours 4, 5, 14 and 15 map to the four types asserted below. GetRange starts at 3
        // because the first three zombies came from the two waves.
        foreach (int behaviour in new int[] { 4, 5, 14, 15 })
        {
            new ZombieBornPoolCopyed(Scene.Wave(0, behaviour, 1), 1f).CreateZombie(node.HandleZombieDie);
        }
        Assert.Equal(new System.Type[] { typeof(ZombieWalkerSlowFixed), typeof(ZombieWalkerFastFixed), typeof(ZombieFallStand), typeof(ZombieFallCrawl) },
            StgZombieBornDealer.zombies.GetRange(3, 4).ConvertAll(z => z.GetType()));
    }

    [Fact]
    public void ZombieBornNodeTriggersNearHeroAndReentersAfterInterval()
    {
        HeroController hero = Scene.Hero();
        hero.transform.position = new Vector3(100f, 0f, 0f);
        StgZombieWave wave = Scene.Wave(0, 2, 2);
        wave.minInterval = 30f;
        wave.maxInterval = 30f;
        ZombieBornNode node = Born(wave);
        node.isTrigger = true;
        node.KillAllToNext = true;
        Scene.Root(node);

        // With the hero 100 units away, six seconds pass with no spawn. Once the hero stands at x
        // = 5, the trigger fires within two frames.
        Scene.Play(6, 1f);
        Assert.Empty(StgZombieBornDealer.zombies);
        hero.transform.position = new Vector3(5f, 0f, 0f);
        Scene.Play(2, 1f);
        Assert.Single(StgZombieBornDealer.zombies);

        // One frame away at x = 30 and six more back at x = 5 bring no new zombie. The wave's
        // second zombie then appears within the next 16 s.
        hero.transform.position = new Vector3(30f, 0f, 0f);
        Scene.Play(1, 1f);
        hero.transform.position = new Vector3(5f, 0f, 0f);
        Scene.Play(6, 1f);
        Assert.Single(StgZombieBornDealer.zombies);
        Scene.Play(16, 1f);
        Assert.Equal(2, StgZombieBornDealer.zombies.Count);

        // Another 30 s, the wave's fixed interval, brings a third zombie as the node enters again.
        Scene.Play(30, 1f);
        Assert.Equal(3, StgZombieBornDealer.zombies.Count);
        // With KillAllToNext set, the node stays active until the last of the three zombies is
        // killed.
        foreach (ZombieAbs zombie in new List<ZombieAbs>(StgZombieBornDealer.zombies))
        {
            Assert.True(node.isActive);
            zombie.Hurt(1000f);
        }
        Assert.False(node.isActive);
    }

    [Fact]
    public void ZombieBornNodeWithKillAllToNextGoesOnWhenAllAreKilled()
    {
        ZombieBornNode node = Born(Scene.Wave(0, 2, 2));
        node.KillAllToNext = true;
        SelectNode next = Scene.Node<SelectNode>();
        Scene.Connect(node, next);
        Scene.Root(node, next);
        Scene.Play(5, 0.1f);

        ZombieAbs first = StgZombieBornDealer.zombies[0];
        // Hurting the same dead zombie again must not count as a second kill, so next stays idle
        // with one of the two killed.
        first.Hurt(1000f);
        first.Hurt(1000f);
        Assert.False(next.isActive);
        // Killed zombies leave the static list, so index 0 is now the other zombie. Killing it
        // starts next and empties the list.
        StgZombieBornDealer.zombies[0].Hurt(1000f);

        Assert.True(next.isActive);
        Assert.Empty(StgZombieBornDealer.zombies);
    }

    [Fact]
    public void ZombieCleanNodeGoesOnOnceZombiesAreCleared()
    {
        ZombieBornNode born = Born(Scene.Wave(0, 2, 1));
        ZombieCleanNode clean = Scene.Node<ZombieCleanNode>();
        Scene.Connect(born, clean);
        Scene.Root(born, clean);

        // The clean node stays active while the spawned zombie lives. Two hits of 50 are needed to
        // kill it, and the node finishes on the frame after.
        Scene.Play(4, 0.1f);
        Assert.True(clean.isActive);
        StgZombieBornDealer.zombies[0].Hurt(50f);
        Scene.Play(1, 0.1f);
        Assert.True(clean.isActive);
        StgZombieBornDealer.zombies[0].Hurt(50f);
        Scene.Play(1, 0.1f);

        Assert.False(clean.isActive);
    }

    /// <summary>
    /// Puts one zombie straight into the static list without spawning it. Reports whether a clean
    /// node finishes within two frames.
    /// </summary>
    private static bool Cleared(bool includeBoss, ZombieAbs lone)
    {
        Scene.Reset();
        StgZombieBornDealer.zombies.Add(lone);
        ZombieCleanNode clean = Scene.Node<ZombieCleanNode>();
        clean.includeBoss = includeBoss;
        Scene.Root(clean);
        Scene.Play(2, 0.1f);
        return !clean.isActive;
    }

    [Fact]
    public void ZombieCleanNodeCountsLoneBossAsClearedOnlyWithoutIncludeBoss()
    {
        // The doctor is built once and reused across both of its runs; its isCreateZombieActive
        // flag decides whether it blocks clearing. An ordinary boss counts as cleared only while
        // includeBoss is false.
        ZombieDoctorBoss doctor = new GameObject("Doctor").AddComponent<ZombieDoctorBoss>();

        Assert.False(Cleared(false, new GameObject("Walker").AddComponent<ZombieWalkerSlow>()));
        Assert.True(Cleared(false, new GameObject("Boss").AddComponent<ZombieBoss1>()));
        Assert.False(Cleared(true, new GameObject("Boss").AddComponent<ZombieBoss1>()));
        doctor.isCreateZombieActive = true;
        Assert.False(Cleared(false, doctor));
        doctor.isCreateZombieActive = false;
        Assert.True(Cleared(false, doctor));
    }

    [Fact]
    public void ZombieTargetRemoveNodeRemovesTargetsWithinRange()
    {
        ZombieTarget near = new GameObject("Near").AddComponent<ZombieTarget>();
        GameObject far = new GameObject("Far");
        far.transform.position = new Vector3(10f, 0f, 0f);
        ZombieTarget kept = far.AddComponent<ZombieTarget>();
        ZombieTargetRemoveNode node = Scene.Node<ZombieTargetRemoveNode>();
        // Measured from (1, 0, 0), near is 1 away and is removed. Kept is 9 away, beyond the range
        // of 5.
        node.triggerPosition = new Vector3(1f, 0f, 0f);
        node.range = 5f;
        Scene.Root(node);

        Scene.Play(1, 0.1f);

        // A removed target leaves the static list and its GameObject goes inactive, so
        // FindObjectsOfType no longer returns it.
        Assert.Equal(new ZombieTarget[] { kept }, ZombieTarget.targets);
        Assert.Equal(new ZombieTarget[] { kept }, Scene.Find<ZombieTarget>());
        Assert.False(near.gameObject.activeSelf);
    }

    [Fact]
    public void PrisonBossWalksItsPathsStrikesTheHeroAndGoesOn()
    {
        HeroController hero = Scene.Hero();
        // Wave type 7 with behaviour 28 spawns the prison boss, which the test reads back from
        // LogicRoot.bossInstance.
        ZombieBornNode born = Born(Scene.Wave(7, 28, 1));
        PrisonBossMoveNode move = Scene.Node<PrisonBossMoveNode>();
        move.path.nodeList.Add(new Vector3(0f, 0f, 0f));
        move.path.nodeList.Add(new Vector3(6f, 0f, 0f));
        PrisonBossAttackNode attack = Scene.Node<PrisonBossAttackNode>();
        attack.path.nodeList.Add(new Vector3(6f, 0f, 3f));
        attack.startAtLastPosition = true;
        PrisonBossMoveNode empty = Scene.Node<PrisonBossMoveNode>();
        Scene.Connect(born, move);
        Scene.Connect(move, attack);
        Scene.Connect(attack, empty);
        LogicRoot root = Scene.Root(born, move, attack, empty);
        int ended = 0;
        root.endDelegate = () => ended++;

        Scene.Play(3, 0.5f);
        ZombiePrisonBoss boss = Assert.IsType<ZombiePrisonBoss>(LogicRoot.bossInstance);
        Assert.True(move.isActive);
        // At 0.5 s frames, the boss exists after 1.5 s and reaches (6, 0, 0) by 3.5 s. Move still
        // stays active one frame longer before it finishes.
        Scene.Play(4, 0.5f);
        Assert.True(move.isActive);
        Assert.Equal(new Vector3(6f, 0f, 0f), boss.transform.position);
        Scene.Play(1, 0.5f);
        Assert.False(move.isActive);
        // After the move ends, the root's NotifyBossMoveAttackEnd holds no handler.
        Assert.Null(root.NotifyBossMoveAttackEnd);

        // The attack starts from the boss's last position, walks to (6, 0, 3) and strikes the hero
        // for 10 each time. Hp 100 falls to 90 after eight more frames, and to 80 three seconds
        // later.
        Scene.Play(7, 0.5f);
        Assert.Equal(100f, hero.hp);
        Scene.Play(1, 0.5f);
        Assert.Equal(90f, hero.hp);
        Assert.Equal(new Vector3(6f, 0f, 3f), boss.transform.position);
        Scene.Play(6, 0.5f);
        Assert.Equal(80f, hero.hp);
        // Empty has no path and finishes one frame after the attack, which ends the graph and
        // raises endDelegate once.
        Assert.Equal(0, ended);
        Scene.Play(1, 0.5f);
        Assert.Equal(1, ended);
    }
}
