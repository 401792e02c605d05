/*
 * Two logic nodes that hand control to the current prison boss: one sends it on an attack run, the
 * other moves it along a path. Each reads the boss from LogicRoot.bossInstance and takes its path
 * from a ZombiePath component on its own object, added on first use if absent. Each stays active
 * until the root raises NotifyBossMoveAttackEnd, to which it subscribes Finish. Without a matching
 * boss or with an empty path, the node finishes at once.
 */
using UnityEngine;

using ZOMBIE_PATH;

[Category("Zombie/PrisonBoss")]
public class PrisonBossAttackNode : LogicNode
{
    private ZombiePrisonBoss prisonBoss;
    private ZombiePath _path;
    /// <summary>
    /// Reading path on first access fetches the ZombiePath, or adds one, so even the empty-path
    /// check can add a component to the game object.
    /// </summary>
    public ZombiePath path
    {
        get
        {
            if (_path == null)
            {
                _path = gameObject.GetComponent<ZombiePath>();
                if (_path == null)
                {
                    _path = gameObject.AddComponent<ZombiePath>();
                }
            }

            return _path;
        }
    }
    public int attackCount = 2;
    public float dmg = 10;
    public bool startAtLastPosition;

    public override void OnUpdateStart()
    {
        // Needs the current boss to be a ZombiePrisonBoss. Otherwise an error is logged and the
        // node finishes at once, as with an empty path.
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombiePrisonBoss)
        {
            prisonBoss = LogicRoot.bossInstance as ZombiePrisonBoss;
        }
        else
        {
            Debug.LogError("Failed JiaYezi");
        }

        if (prisonBoss != null && path.nodeList.Count > 0)
        {
            prisonBoss.MoveToAttack(root, this);
            // Completion comes only from the root's end event, since OnUpdate does nothing.
            root.NotifyBossMoveAttackEnd += Finish;
        }
        else
        {
            Finish();
        }
    }

    public void Finish()
    {
        DoFinish();
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }
}

[Category("Zombie/PrisonBoss")]
public class PrisonBossMoveNode : LogicNode
{
    private ZombiePrisonBoss prisonBoss;
    private ZombiePath _path;
    public ZombiePath path
    {
        get
        {
            if (_path == null)
            {
                _path = gameObject.GetComponent<ZombiePath>();
                if (_path == null)
                {
                    _path = gameObject.AddComponent<ZombiePath>();
                }
            }

            return _path;
        }
    }
    public bool startAtLastPosition;

    public override void OnUpdateStart()
    {
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombiePrisonBoss)
        {
            prisonBoss = LogicRoot.bossInstance as ZombiePrisonBoss;
        }
        else
        {
            Debug.LogError("Failed JiaYezi");
        }

        if (prisonBoss != null && path.nodeList.Count > 0)
        {
            // startAtLastPosition is passed through to the boss along with the path.
            prisonBoss.MoveTo(root, path, startAtLastPosition);
            root.NotifyBossMoveAttackEnd += Finish;
        }
        else
        {
            Finish();
        }
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }

    public void Finish()
    {
        DoFinish();
    }
}
