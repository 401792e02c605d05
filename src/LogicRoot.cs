using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a logic graph: shown once, it begins every node without in-connections and updates the
/// nodes in processList each frame. It raises endDelegate when the list has run empty.
/// </summary>
public class LogicRoot : StgPrefabAbs
{
    public List<LogicNode> nodes = new List<LogicNode>();
    public List<LogicNode> processList = new List<LogicNode>();

    public static ZombieAbs bossInstance;

    public System.Action NotifyBossMoveAttackEnd;

    private bool isShown = false;
    private bool isEnded = false;

    void Start()
    {
        Show();
    }

    public override void Show()
    {
        if (isShown)
        {
            return;
        }
        isShown = true;

        foreach (LogicNode node in nodes)
        {
            node.root = this;
            node.OnCreated();
        }

        foreach (LogicNode node in nodes)
        {
            if (node.inconnections.Count == 0 && node.Begin(null))
            {
                processList.Add(node);
            }
        }
    }

    void Update()
    {
        if (isEnded)
        {
            return;
        }

        // Nodes may leave or join the list while it is run, so a copy is walked.
        foreach (LogicNode node in processList.ToArray())
        {
            if (!processList.Contains(node))
            {
                continue;
            }

            if (!node.isUpdateStarted)
            {
                node.isUpdateStarted = true;
                node.OnUpdateStart();
            }
            else
            {
                node.OnUpdate(Time.time, Time.deltaTime);
            }
        }

        if (processList.Count <= 0)
        {
            isEnded = true;
            if (endDelegate != null) endDelegate();
        }
    }
}
