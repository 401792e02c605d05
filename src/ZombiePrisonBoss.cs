/*
 * Moves the prison boss along the paths its logic nodes give it, and can follow a walk with a
 * series of attacks on the hero. MoveTo or MoveToAttack loads a path and resets the progress.
 * Update then walks to each point in turn at moveSpeed. For an attack it takes the node's dmg off
 * the hero's hp once per attackInterval until attackCount strikes are spent. Last, it clears the
 * path and fires the root's NotifyBossMoveAttackEnd once.
 */
using System.Collections.Generic;
using UnityEngine;

using ZOMBIE_PATH;

/// <summary>
/// The prison boss walks the paths its logic nodes give it, strikes the hero when it attacks, and
/// tells the root when it is done.
/// </summary>
public class ZombiePrisonBoss : ZombieAbs, BossInterface
{
    public float moveSpeed = 3f;

    private LogicRoot root;

    private List<Vector3> pathPoints;

    private int pathIndex;

    private PrisonBossAttackNode attackNode;

    private int attackLeft;

    private float attackTimer;

    public void MoveTo(LogicRoot root, ZombiePath path, bool startAtLastPosition)
    {
        this.root = root;
        pathPoints = path.nodeList;
        pathIndex = 0;
        attackNode = null;
        attackLeft = 0;
        attackTimer = 0f;

        // With startAtLastPosition the boss stays where it is and walks from there to point 0.
        if (!startAtLastPosition)
        {
            transform.position = pathPoints[0];
        }
    }

    public void MoveToAttack(LogicRoot root, PrisonBossAttackNode node)
    {
        MoveTo(root, node.path, node.startAtLastPosition);
        attackNode = node;
        attackLeft = node.attackCount;
    }

    void Update()
    {
        if (pathPoints == null)
        {
            return;
        }

        if (pathIndex < pathPoints.Count)
        {
            transform.position = Vector3.MoveTowards(transform.position, pathPoints[pathIndex], moveSpeed * Time.deltaTime);

            // MoveTowards lands exactly on the point once it is within one step, so the distance
            // reaches 0.
            if (Vector3.Distance(transform.position, pathPoints[pathIndex]) <= 0f)
            {
                pathIndex++;
            }
            return;
        }

        if (attackLeft > 0)
        {
            attackTimer += Time.deltaTime;
            if (attackTimer < attackInterval)
            {
                return;
            }

            attackTimer = 0f;
            attackLeft--;
            // With attackCount 3 and attackInterval 2, the hero is struck 2, 4 and 6 s after the
            // boss reaches the last point.
            HeroController.INSTANCE.hp -= attackNode.dmg;

            if (attackLeft > 0)
            {
                return;
            }
        }

        pathPoints = null;

        // Cleared before the call: each node subscribes anew.
        System.Action notify = root.NotifyBossMoveAttackEnd;
        root.NotifyBossMoveAttackEnd = null;
        if (notify != null) notify();
    }
}
