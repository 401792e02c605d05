using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of a logic graph. It runs while it is in its root's processList: OnUpdateStart on its
/// first frame after Begin, OnUpdate after that.
/// </summary>
public abstract class LogicNode : MonoBehaviour
{
    public LogicRoot root;
    public List<CConnection> inconnections = new List<CConnection>();
    public List<CConnection> outconnections = new List<CConnection>();
    public bool isActive;

    internal bool isUpdateStarted;

    public virtual void OnCreated()
    {
    }

    public abstract void OnUpdateStart();

    public abstract void OnUpdate(float ftime, float fdeltaTime);

    public virtual bool Begin(CConnection conn)
    {
        isActive = true;
        isUpdateStarted = false;
        return true;
    }

    public virtual void DoFinish()
    {
        RemoveFromList(ref root.processList);
        StartOutConnections(ref root.processList);
    }

    public void RemoveFromList(ref List<LogicNode> list)
    {
        list.Remove(this);
        isActive = false;
    }

    /// <summary>
    /// Begins each out target that is not active; those that accept join the list.
    /// </summary>
    public void StartOutConnections(ref List<LogicNode> list)
    {
        foreach (CConnection conn in outconnections)
        {
            LogicNode node = conn.to;
            if (!node.isActive && node.Begin(conn))
            {
                list.Add(node);
            }
        }
    }
}

[System.Serializable]
public class CConnection
{
    public LogicNode from;
    public LogicNode to;
}
