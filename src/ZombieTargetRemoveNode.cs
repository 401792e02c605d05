/*
 * On start, destroys each ZombieTarget object within range of triggerPosition, removing it from
 * ZombieTarget.targets first, and then finishes at once.
 */
using UnityEngine;
using System.Collections.Generic;

[Category("Prefab")]
public class ZombieTargetRemoveNode : LogicNode
{
    public Vector3 triggerPosition;
    public float range;
    private Vector3 rot;
    int breakedGlass;

    public override void OnUpdateStart()
    {
        var objs = FindObjectsOfType(typeof(ZombieTarget));

        breakedGlass = 0;
        for (int i = 0, j = objs.Length; i < j; i++)
        {
            ZombieTarget t = objs[i] as ZombieTarget;

            if (Vector3.Distance(t.transform.position, triggerPosition) <= range)
            {
                ZombieTarget.targets.Remove(t);

                // DestroyImmediate removes the objects within this call, so later code in the same
                // frame no longer finds them.
                GameObject.DestroyImmediate(t.gameObject);
            }
        }

        DoFinish();
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }

    public override void OnCreated()
    {
    }
}
