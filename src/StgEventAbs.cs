/*
 * Serializable data for the events of a stage's queue: whether the event blocks, its delay, a
 * prefab to place and a list of zombie waves. HeroController calls Start on them in queue order,
 * and each concrete kind hands itself to its own dealer, which decides from isBlock when the next
 * event starts.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One event of a stage's queue. Each kind starts its own dealer.
/// </summary>
[System.Serializable]
public abstract class StgEventAbs
{
    /// <summary>
    /// StgZombieBornDealer starts the next event at once when this is false, and only after all of
    /// the event's zombies die when it is true.
    /// </summary>
    public bool isBlock;
    public float delay;

    public string PrefabBornName = string.Empty;
    public Vector3 PrefabBornPosition;
    public Vector3 PrefabBornEulerAngle;
    public string PrefabBornBehaviour = string.Empty;

    public List<StgZombieWave> waves = new List<StgZombieWave>();

    public int WaveCount
    {
        get { return waves.Count; }
    }

    /// <summary>
    /// Throws for an index outside 0 to WaveCount - 1.
    /// </summary>
    public StgZombieWave Wave(int i)
    {
        return waves[i];
    }

    /// <summary>
    /// Inserting shifts the waves from i on back by one; i equal to WaveCount appends.
    /// </summary>
    public void WaveAdd(StgZombieWave wave, int i)
    {
        waves.Insert(i, wave);
    }

    public abstract void Start();
}

[System.Serializable]
public class StgEventZombieBorn : StgEventAbs
{
    public override void Start()
    {
        StgZombieBornDealer.Start(this);
    }
}

[System.Serializable]
public class StgEventPrefabBorn : StgEventAbs
{
    public override void Start()
    {
        StgPrefabBornDealer.Start(this);
    }
}

[System.Serializable]
public class StgEventPrefabBornZombie : StgEventAbs
{
    public override void Start()
    {
        StgPrefabBornZombieDealer.Start(this);
    }
}

[System.Serializable]
public class StgZombieWave
{
    public int type;
    public int behaviour;
    public int minCount;
    public int maxCount;
    public float waveDelay;
    public float minInterval;
    public float maxInterval;
    public float range;
    public Vector3 position;
}
