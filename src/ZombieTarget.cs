using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point that zombies run at. Every target in the scene registers itself.
/// </summary>
public class ZombieTarget : MonoBehaviour
{
    public static List<ZombieTarget> targets = new List<ZombieTarget>();

    public static bool isExist
    {
        get { return targets.Count > 0; }
    }

    void Awake()
    {
        targets.Add(this);
    }

    /// <summary>
    /// The target nearest to position.
    /// </summary>
    public static ZombieTarget Get(Vector3 position)
    {
        ZombieTarget nearest = null;

        foreach (ZombieTarget target in targets)
        {
            if (nearest == null || Vector3.Distance(target.transform.position, position) < Vector3.Distance(nearest.transform.position, position))
            {
                nearest = target;
            }
        }

        return nearest;
    }
}
