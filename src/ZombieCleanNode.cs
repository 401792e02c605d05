/*
 * Waits each update until the shared zombie list is empty, then finishes. With includeBoss off, a
 * single remaining BossInterface also counts as clear. A ZombieDoctorBoss in that slot counts as
 * clear only once its isCreateZombieActive is off.
 */
using UnityEngine;

[Category("Zombie")]
public class ZombieCleanNode : LogicNode
{
    public bool includeBoss = true;

    public override void OnUpdateStart()
    {
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {
        if (includeBoss)
        {
            if (StgZombieBornDealer.zombies.Count <= 0)
            {
                DoFinish();
            }
        }
        else
        {
            // Only a lone survivor is exempted; a boss plus any other zombie keeps the node
            // waiting.
            if (StgZombieBornDealer.zombies.Count <= 0 ||
                (
                    StgZombieBornDealer.zombies.Count == 1 &&
                    StgZombieBornDealer.zombies[0] is BossInterface
                ))
            {
                if (StgZombieBornDealer.zombies.Count > 0 && StgZombieBornDealer.zombies[0] is ZombieDoctorBoss)
                {
                    ZombieDoctorBoss boss = StgZombieBornDealer.zombies[0] as ZombieDoctorBoss;
                    if (!boss.isCreateZombieActive)
                    {
                        DoFinish();
                    }
                }
                else
                {
                    DoFinish();
                }

            }
        }
    }
    public void Finish()
    {
        DoFinish();
    }
}
