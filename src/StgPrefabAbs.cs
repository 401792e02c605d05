using UnityEngine;

/// <summary>
/// The base of every stage prop. A base prop has no animation, so Show signals at once.
/// </summary>
public class StgPrefabAbs : MonoBehaviour
{
    public string behaviour = string.Empty;

    public System.Action endDelegate;

    public System.Action notifyZombieBorn;

    public virtual void Show()
    {
        if (notifyZombieBorn != null) notifyZombieBorn();
        if (endDelegate != null) endDelegate();
    }
}
