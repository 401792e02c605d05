/*
 * Spawns and counts the zombies of one wave event. Start builds a dealer object with one pool per
 * wave and sums the pools' counts into totalCount. Update waits out the event's delay, then lets
 * every pool update against this dealer each frame, and CreateZombie instantiates for them.
 * HandleZombieDie counts deaths; once they reach totalCount it advances the hero's queue for a
 * blocking event and destroys the dealer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one zombie-wave event: after the event's delay every wave's pool spawns its zombies. A
/// blocking event holds the hero's event queue until all of them are killed.
/// </summary>
public class StgZombieBornDealer : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds the zombies of every dealer at once.
    /// </summary>
    public static List<ZombieAbs> zombies = new List<ZombieAbs>();

    public static bool isWanderExist = false;

    public static float hpMul = 1f;

    public int nowCount = 0;

    public bool isAddedFromGame = false;

    private StgEventAbs stgEvent;

    private List<ZombieBornPool> pools = new List<ZombieBornPool>();

    private int totalCount = 0;

    private int killCount = 0;

    private float timer = 0f;

    private bool isWaiting = true;

    public static StgZombieBornDealer Start(StgEventAbs stgEvent)
    {
        GameObject dealerObject = new GameObject("StgZombieBornDealer");
        StgZombieBornDealer stgZombieBornDealer = dealerObject.AddComponent<StgZombieBornDealer>();
        stgZombieBornDealer.stgEvent = stgEvent;

        for (int i = 0; i < stgEvent.WaveCount; ++i)
        {
            ZombieBornPool pool = new ZombieBornPool(stgEvent.Wave(i));
            // Waves whose pools count 2 and 3 give a totalCount of 5 deaths to wait for.
            stgZombieBornDealer.totalCount += pool.count;
            stgZombieBornDealer.pools.Add(pool);
        }

        if (!stgEvent.isBlock)
        {
            // The next event starts inside this call, so a run of non-blocking events starts in
            // one chain.
            HeroController.INSTANCE.StartCurrentEvent();
        }

        return stgZombieBornDealer;
    }

    private void Update()
    {
        if (isWaiting)
        {
            timer += Time.deltaTime;

            if (timer >= stgEvent.delay)
            {
                isWaiting = false;
            }
        }

        // This is a separate check rather than an else, so pools update on the same frame the
        // delay runs out.
        if (!isWaiting)
        {
            foreach (ZombieBornPool pool in pools)
            {
                pool.Update(this);
            }
        }
    }

    public Transform CreateZombie(Transform prefab)
    {
        return Instantiate(prefab);
    }

    public void HandleZombieDie(ZombieAbs zombieAbs)
    {
        zombies.Remove(zombieAbs);

        killCount++;

        if (killCount >= totalCount)
        {
            if (stgEvent.isBlock)
            {
                HeroController.INSTANCE.StartCurrentEvent();
            }

            Destroy(gameObject);
        }
    }
}
