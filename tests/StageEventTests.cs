/*
 * Tests the stage events that a HeroController runs in order from its event list. Each test gives
 * the hero events, plays frames, and checks which dealer components and props appear. A blocking
 * event holds the queue until its dealer ends, while a non-blocking one lets the next event start
 * at once. Most tests place a StgEventZombieBorn second as a marker, because its active dealer
 * shows that the queue moved on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StageEventTests
{
    public StageEventTests()
    {
        Scene.Reset();
        ShowCountProp.shown = 0;
    }

    private static T Event<T>(bool isBlock, float delay, string prefabName) where T : StgEventAbs, new()
    {
        T stgEvent = new T();
        stgEvent.isBlock = isBlock;
        stgEvent.delay = delay;
        stgEvent.PrefabBornName = prefabName;
        return stgEvent;
    }

    private static bool NextEventStarted()
    {
        return Scene.Find<StgZombieBornDealer>().Count > 0;
    }

    [Fact]
    public void PrefabBornDealerSpawnsPropAfterDelayAndHoldsQueueUntilItEnds()
    {
        Scene.Prop<ShowCountProp>("Barrel");
        StgEventPrefabBorn stgEvent = Event<StgEventPrefabBorn>(true, 1f, "Barrel");
        stgEvent.PrefabBornPosition = new Vector3(1f, 0f, 2f);
        stgEvent.PrefabBornEulerAngle = new Vector3(0f, 45f, 0f);
        stgEvent.PrefabBornBehaviour = "roll";
        Scene.Hero(stgEvent, new StgEventZombieBorn());

        // Four frames of 0.25 s reach the 1 s delay and still show nothing, and the next event is
        // held back. The prop appears on the fifth frame.
        Scene.Play(4, 0.25f);
        Assert.Empty(Scene.Find<ShowCountProp>());
        Assert.False(NextEventStarted());
        Scene.Play(1, 0.25f);

        ShowCountProp prop = Assert.Single(Scene.Find<ShowCountProp>());
        Assert.Equal(new Vector3(1f, 0f, 2f), prop.transform.position);
        Assert.Equal(new Vector3(0f, 45f, 0f), prop.transform.eulerAngles);
        Assert.Equal("roll", prop.behaviour);
        Assert.Equal(1, ShowCountProp.shown);
        // Once the prop is spawned, the prefab dealer is gone and the queue has been released.
        Assert.True(NextEventStarted());
        Assert.Empty(Scene.Find<StgPrefabBornDealer>());
    }

    [Fact]
    public void PrefabBornDealerReleasesQueueAtOnceWhenNotBlockingOrSpawnFails()
    {
        // A non-blocking event releases the queue in the first frame, even with a 10 s delay and
        // no Barrel asset registered.
        Scene.Hero(Event<StgEventPrefabBorn>(false, 10f, "Barrel"), new StgEventZombieBorn());
        Scene.Play(1, 0.25f);
        Assert.True(NextEventStarted());

        // Whether the asset is missing or lacks StgPrefabAbs, the blocking event still releases
        // the queue and leaves no dealer. Reset runs first on each pass, so the Bare asset is
        // registered after it.
        foreach (string prefabName in new string[] { "Missing", "Bare" })
        {
            Scene.Reset();
            UnityHost.AddAsset("Item/Bare", new GameObject("Bare"));
            Scene.Hero(Event<StgEventPrefabBorn>(true, 0f, prefabName), new StgEventZombieBorn());
            Scene.Play(2, 0.25f);

            Assert.True(NextEventStarted());
            Assert.Empty(Scene.Find<StgPrefabBornDealer>());
        }
    }

    [Fact]
    public void PrefabBornZombieDealerStartsWavesOnPropSignal()
    {
        Scene.Prop<ShowCountProp>("Cage");
        StgEventPrefabBornZombie stgEvent = Event<StgEventPrefabBornZombie>(false, 0f, "Cage");
        stgEvent.waves.Add(Scene.Wave(0, 2, 2));
        stgEvent.waves.Add(Scene.Wave(10, 31, 1));
        Scene.Hero(stgEvent);

        // The prop's signal starts both waves through one zombie dealer marked isAddedFromGame,
        // and the prop is shown once.
        Scene.Play(4, 0.25f);

        StgZombieBornDealer dealer = Assert.Single(Scene.Find<StgZombieBornDealer>());
        Assert.True(dealer.isAddedFromGame);
        Assert.Equal(3, StgZombieBornDealer.zombies.Count);
        Assert.IsType<ZombieFirehoseBoss>(StgZombieBornDealer.zombies[1]);
        Assert.Equal(1, ShowCountProp.shown);
    }

    [Fact]
    public void PrefabBornZombieDealerLogsPropWithoutPrefabAbs()
    {
        UnityHost.AddAsset("Item/Bare", new GameObject("Bare"));
        Scene.Hero(Event<StgEventPrefabBornZombie>(true, 0f, "Bare"), new StgEventZombieBorn());

        string errors = Log.Errors(() => Scene.Play(2, 0.25f));

        // The clone name carries the "(Clone)" suffix from Instantiate, and the queue still moves
        // on after the error.
        Assert.Contains("Prefab Bare(Clone) dont have StgPrefabAbs", errors);
        Assert.True(NextEventStarted());
    }

    [Fact]
    public void ZombieBornDealerSpawnsWavesAndReleasesQueueWhenAllAreKilled()
    {
        StgZombieBornDealer.hpMul = 2f;
        StgEventZombieBorn stgEvent = Event<StgEventZombieBorn>(true, 0.5f, string.Empty);
        StgZombieWave wave = Scene.Wave(2, 6, 2);
        wave.maxCount = 3;
        wave.waveDelay = 0.5f;
        wave.minInterval = 0.25f;
        wave.maxInterval = 0.5f;
        wave.range = 2f;
        wave.position = new Vector3(10f, 0f, 0f);
        stgEvent.waves.Add(wave);
        Scene.Hero(stgEvent, Event<StgEventPrefabBorn>(false, 100f, string.Empty));

        // The 0.5 s event delay plus the 0.5 s wave delay give the first zombie on the fourth
        // frame of 0.25 s.
        Scene.Play(3, 0.25f);
        Assert.Empty(StgZombieBornDealer.zombies);
        Scene.Play(1, 0.25f);
        Assert.Single(StgZombieBornDealer.zombies);
        Scene.Play(10, 0.25f);

        StgZombieBornDealer dealer = Assert.Single(Scene.Find<StgZombieBornDealer>());
        List<ZombieAbs> zombies = new List<ZombieAbs>(StgZombieBornDealer.zombies);
        Assert.InRange(zombies.Count, 2, 3);
        Assert.Equal(zombies.Count, dealer.nowCount);
        foreach (ZombieAbs zombie in zombies)
        {
            Assert.IsType<ZombieFatSlow>(zombie);
            Assert.Equal(600f, zombie.hp);
            // Range 2 around (10, 0, 0) keeps x within 8 to 12 and z within −2 to 2.
            Assert.InRange(zombie.transform.position.x, 8f, 12f);
            Assert.InRange(zombie.transform.position.z, -2f, 2f);
        }

        // The marker event's dealer appears only after every zombie is killed and one more frame
        // is played, and the zombie dealer is gone by then.
        foreach (ZombieAbs zombie in zombies)
        {
            Assert.Empty(Scene.Find<StgPrefabBornDealer>());
            zombie.Hurt(600f);
        }
        Scene.Play(1, 0.25f);

        Assert.Single(Scene.Find<StgPrefabBornDealer>());
        Assert.Empty(Scene.Find<StgZombieBornDealer>());
    }
}
