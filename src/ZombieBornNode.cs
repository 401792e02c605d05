/*
 * Spawns waves of zombies and finishes when all waves have spawned or, with KillAllToNext, when
 * enough of them have died. On entry each StgZombieWave is copied into a ZombieBornPoolCopyed with
 * a random count and a difficulty factor. OnUpdate ticks the copies, each of which waits out its
 * delay and then instantiates zombies at random intervals around its position. Zombies join
 * StgZombieBornDealer.zombies and report deaths through HandleZombieDie. With isTrigger set, entry
 * waits for the hero to come within triggerRadius of triggerPosition; otherwise it happens at
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

[Category("Zombie")]
public class ZombieBornNode : TriggerNode
{
    public bool KillAllToNext;

    public bool isSetDiff;
    public BBFloat hpAddValue;

    /// <summary>
    /// Difficulty multiplier for spawned zombie hp: the blackboard value floored at 0.1 when
    /// isSetDiff is on, else 1. Example: a value of 0 gives 0.1, so zombies get a tenth of their
    /// hp.
    /// </summary>
    public float hardValue
    {
        get
        {
            if (isSetDiff && hpAddValue != null)
            {
                return Mathf.Max(0.1f, hpAddValue.value);
            }
            return 1f;
        }
    }

    public int killCount
    {
        get;
        set;
    }

    public int totalCount
    {
        get;
        set;
    }

    public override void OnTriggerEnter()
    {
        WaveCount = waves.Count;

        // Example: a totalCount of 10 with an old copy of count 6 and nowCount 4 drops to 8 here,
        // then grows by each new copy's count.
        for (int i = 0; i < copyedPool.Count; i++)
        {
            totalCount -= copyedPool[i].count - copyedPool[i].nowCount;
        }
        copyedPool.Clear();
        for (int i = 0; i < WaveCount; i++)
        {
            
            ZombieBornPoolCopyed copyed = new ZombieBornPoolCopyed(waves[i], 
                hardValue
                );

            // Each re-entry adds its counts to the earlier total, less what the cleared copies
            // never spawned.
            totalCount += copyed.count;

            copyedPool.Add(copyed);
        }

        // nowCount tallies spawns across all copies for this entry and is reset here.
        // isTriggerEnter lets OnUpdate start ticking the copies.
        nowCount = 0;
        isTriggerEnter = true;
    }

    public int nowCount
    {
        get;
        set;
    }

    public override void OnTriggerUpdate()
    {

    }

    public override void OnTriggerExit()
    {

    }

    public override float TriggerDistance()
    {
        // Measures to the hero singleton, so HeroController.INSTANCE must exist whenever the
        // trigger is checked.
        return Vector3.Distance(triggerPosition, HeroController.INSTANCE.transform.position);
    }

    /// <summary>
    /// Without a trigger the copies are built immediately; with one, the entry is left to
    /// TriggerUpdate.
    /// </summary>
    public override void OnUpdateStart()
    {
        if (!isTrigger)
        {
            OnTriggerEnter();
        }
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {
        if (isTrigger)
        {
            TriggerUpdate();
        }

        // Copies are ticked only after entry. Without KillAllToNext the loop stops at the first
        // copy still short of its count, so later copies are not ticked that frame and the copies
        // spawn one after another. The node then finishes once every copy has spawned all of its
        // zombies. With KillAllToNext every copy is ticked each frame, and finishing is left to
        // HandleZombieDie.
        if (!isTrigger || (isTrigger && isTriggerEnter))
        {
            bool isBoth = true;

            for(int i = 0; i < WaveCount; i++)
            {
                ZombieBornPoolCopyed p = copyedPool[i];

                p.Update(HandleZombieDie, BornSuccess);

                if (!KillAllToNext && p.nowCount < p.count)
                {
                    isBoth = false;
                    break;
                }
            }

            if (!KillAllToNext && isBoth)
            {
                DoFinish();
            }
        }
    }

    private void BornSuccess()
    {
        nowCount++;
    }

    /// <summary>
    /// Reached through each zombie's death delegate. Example: copies of 3 and 4 give a totalCount
    /// of 7, so with KillAllToNext the seventh death finishes the node.
    /// </summary>
    public void HandleZombieDie(ZombieAbs abs)
    {
        StgZombieBornDealer.zombies.Remove(abs);

        if (KillAllToNext)
        {
            killCount += 1;

            if (killCount >= totalCount)
            {
                DoFinish();
            }
        }
    }

    public List<StgZombieWave> waves = new List<StgZombieWave>();
    int WaveCount;

    List<ZombieBornPoolCopyed> copyedPool = new List<ZombieBornPoolCopyed>();

    /// <summary>
    /// Set on entry and never cleared in this class, so the copies keep ticking after a trigger
    /// exit.
    /// </summary>
    bool isTriggerEnter = false;
}

/// <summary>
/// Spawn state for one wave during one entry, copied from a StgZombieWave with its count and first
/// interval already rolled.
/// </summary>
public class ZombieBornPoolCopyed
{
    public int type;
    public int behaviour;
    public float delay;
    public int count;
    public float minInterval;
    public float maxInterval;
    public float interval;
    public Vector3 position;
    public float range;

    public float timer;

    public bool isWaiting;

    public int nowCount;

    private ZombieTypeItem typeItem;
    private ZombieBehaviourItem behaviourItem;

    private float hardValue;

    public ZombieBornPoolCopyed(StgZombieWave wave, float fhardValue)
    {
        hardValue = fhardValue;

        isWaiting = true;

        type = wave.type;
        behaviour = wave.behaviour;
        delay = wave.waveDelay;
        // The int Random.Range excludes its upper bound, hence the +1: minCount 2 and maxCount 4
        // give 2, 3 or 4.
        count = Random.Range(wave.minCount, wave.maxCount + 1);
        minInterval = wave.minInterval;
        maxInterval = wave.maxInterval;
        interval = Random.Range(minInterval, maxInterval);
        position = wave.position;
        range = wave.range;

        timer = 0;

        typeItem = ZombieTypeManager.GetZombieType(type);
        behaviourItem = ZombieTypeManager.GetZombieBehaviour(behaviour);

        hardValue = Mathf.Max(0.1f, hardValue);
    }

    public void Update(System.Action<ZombieAbs> handleZombieDie, System.Action bornSuceessAction)
    {
        // Two phases: first wait delay seconds, then spawn until count is reached.
        if (isWaiting)
        {
            timer += Time.deltaTime;
            if (timer >= delay)
            {
                isWaiting = false;
                // Setting timer to 10000 puts it past any usual interval, so the first zombie
                // spawns in the same call that the delay ends.
                timer = 10000;
            }
        }

        if (!isWaiting && nowCount < count)
        {
            timer += Time.deltaTime;
            // Each spawn resets the timer and rolls a new interval, so at most one zombie spawns
            // per call even with a large deltaTime.
            if (timer >= interval)
            {
                timer = 0;
                interval = Random.Range(minInterval, maxInterval);

                CreateZombie(handleZombieDie);

                nowCount++;

                bornSuceessAction();
            }
        }
    }

    

    /// <summary>
    /// Instantiates the type's prefab under "Zombie/" and places it 0.3 above a random point in a
    /// square of half-width range around position, with a random yaw. It then adds the behaviour
    /// component, sets stats and the death handler, activates the object and registers it in the
    /// shared list.
    /// </summary>
    public void CreateZombie(System.Action<ZombieAbs> handleZombieDie)
    {
        Transform t = GameObject.Instantiate(PrefabResources.Get("Zombie/" + typeItem.name));

        t.position = position + new Vector3(Random.Range(-range, range), 0.3f, Random.Range(-range, range));
        t.eulerAngles = new Vector3(0.0f, Random.Range(0, 360), 0.0f);

        ZombieAbs zombieAbs = AddBehaviour(t.gameObject);
        zombieAbs.typeName = typeItem.name;
        // Hp is base hp times the behaviour's hpAdd times the difficulty, truncated. Example: base
        // 100, hpAdd 1.5 and hardValue 0.5 give 75.
        zombieAbs.hp = (int)(typeItem.baseHp * behaviourItem.hpAdd * hardValue);
        zombieAbs.attackDmg = typeItem.baseDmg * behaviourItem.dmgAdd;

        zombieAbs.startAttackInterval = typeItem.attackStartInterval;
        zombieAbs.attackInterval = typeItem.attackInterval;

        zombieAbs.zombieDieDelegate += handleZombieDie;

        t.gameObject.SetActive(true);

        if (ZombieTarget.isExist)
        {
            // When targets exist, each zombie aims at whatever ZombieTarget.Get returns for its
            // spawn position.
            zombieAbs.target = ZombieTarget.Get(t.position).transform;
        }

        StgZombieBornDealer.zombies.Add(zombieAbs);
    }

    /// <summary>
    /// Maps the behaviour name to a ZombieAbs component. WanderSlow, WanderFast, Eat and Lay also
    /// set StgZombieBornDealer.isWanderExist.
    /// </summary>
    ZombieAbs AddBehaviour(GameObject zombieObj)
    {
        ZombieAbs abs = null;

        switch (behaviourItem.name)
        {
            case "WanderSlow":
                abs = zombieObj.AddComponent<ZombieWander>();

                StgZombieBornDealer.isWanderExist = true;
                break;
            case "WanderFast":
                abs = zombieObj.AddComponent<ZombieWanderFast>();

                StgZombieBornDealer.isWanderExist = true;
                break;
            case "WalkerSlow":
                abs = zombieObj.AddComponent<ZombieWalkerSlow>();
                break;
            case "WalkerFast":
                abs = zombieObj.AddComponent<ZombieWalkerFast>();
                break;
            case "WalkSlowFixed":
                abs = zombieObj.AddComponent<ZombieWalkerSlowFixed>();
                break;
            case "WalkFastFixed":
                abs = zombieObj.AddComponent<ZombieWalkerFastFixed>();
                break;
            case "FatSlow":
                abs = zombieObj.AddComponent<ZombieFatSlow>();
                break;
            case "FatFast":
                abs = zombieObj.AddComponent<ZombieFatFast>();
                break;
            case "NurseSlow":
                abs = zombieObj.AddComponent<ZombieNurseSlow>();
                break;
            case "NurseFast":
                abs = zombieObj.AddComponent<ZombieNurseFast>();
                break;
            case "Crawl":
                abs = zombieObj.AddComponent<ZombieCrawl>();
                break;
            case "Crouch":
                abs = zombieObj.AddComponent<ZombieCrouch>();
                break;
            case "Eat":
                StgZombieBornDealer.isWanderExist = true;
                abs = zombieObj.AddComponent<ZombieEat>();
                break;
            case "Fall":
                abs = zombieObj.AddComponent<ZombieFall>();
                break;
            case "FallStand":
                abs = zombieObj.AddComponent<ZombieFallStand>();
                break;
            case "FallCrawl":
                abs = zombieObj.AddComponent<ZombieFallCrawl>();
                break;
            case "Lay":
                abs = zombieObj.AddComponent<ZombieLay>();

                StgZombieBornDealer.isWanderExist = true;
                break;
            case "Reborn":
                abs = zombieObj.AddComponent<ZombieReborn>();
                break;
            case "Door":
                abs = zombieObj.AddComponent<ZombieDoor>();
                break;
            case "WeaponSlowSpanner":
                abs = zombieObj.AddComponent<ZombieWeaponSpanner>();
                break;
            case "DogWeak":
                abs = zombieObj.AddComponent<ZombieDogWeak>();
                break;
            case "Boss1":
                abs = zombieObj.AddComponent<ZombieBoss1>();
                break;
            case "crystalPolluter_walk":
                abs = zombieObj.AddComponent<ZombieCrystalPolluter>();
                break;
            case "Spoiler":
                abs = zombieObj.AddComponent<ZombieSpoiler>();
                break;
            case "Jumper":
                abs = zombieObj.AddComponent<ZombieJumper>();
                break;
            case "Screamer":
                abs = zombieObj.AddComponent<ZombieScreamer>();
                break;
            case "IronMan":
                abs = zombieObj.AddComponent<ZombieIronMan>();
                break;
            case "BossButcher":
                abs = zombieObj.AddComponent<ZombieBossButcher>();
                break;
            case "prisonboss":
                abs = zombieObj.AddComponent<ZombiePrisonBoss>();
                break;
            case "doctorboss":
                abs = zombieObj.AddComponent<ZombieDoctorBoss>();
                break;
            case "jiayeziboss":
                abs = zombieObj.AddComponent<ZombieJiayeziBoss>();
                break;
            case "BossFirehose":
                abs = zombieObj.AddComponent<ZombieFirehoseBoss>();
                break;
        }
            // The hp set here is replaced by the scaled value that CreateZombie assigns right
            // after.
            abs.hp = 10;

        return abs;
    }
}
