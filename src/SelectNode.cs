/*
 * A branching logic node that decides when it may start from its incoming connections, and which
 * outgoing connections to start when it finishes. In And mode Begin collects distinct incoming
 * connections and passes to the base Begin only once every one has arrived; Or mode passes
 * straight through. On start it finishes at once. DoFinish removes it from the root's process
 * list, then starts all outputs, one random output, one chosen by weight, or the next one in a
 * rotating queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Category("Logic")]
public class SelectNode : LogicNode
{
    /// <summary>
    /// 选择器，IN Or是或，
    /// And是所有in完成后才完成
    /// OUT 随机是随机一个，
    /// 权重是根据权重计算返回哪个
    /// 都执行
    /// </summary>
    public enum IN
    {
        And,
        OR
    }

    public enum OUT
    {
        All,
        Random,
        Weighted,
        EveryWayGo,
    }

    public IN inType;
    public OUT outType;

    public List<float> weight = new List<float>();
    private List<float> usedWeight;

    /// <summary>
    /// 用在INAND模式时使用
    /// </summary>
    public List<CConnection> beginActiveConnections;
    public List<CConnection> everyWayList = new List<CConnection>();

    /// <summary>
    /// Builds cumulative probabilities from weight once and caches them in usedWeight, so later
    /// edits to weight are not seen. It then returns the first index whose cumulative value exceeds
    /// a random draw. Example: weights 1 and 3 give a total of 4 and cumulative values 0.25 and
    /// 1.0, so a draw of 0.6 returns index 1.
    /// </summary>
    private int CheckBuildWeight()
    {
        if (usedWeight == null)
        {
            usedWeight = new List<float>();

            int i = 0;
            int max = weight.Count;
            for (i = 0; i < max; i++)
            {
                // Weights below 0.01 are raised to 0.01 in place, so zero or negative entries
                // still get a small share and the total is never zero.
                weight[i] = Mathf.Max(0.01f, weight[i]);
            }

            float total = 0;

            for (i = 0; i < max; i++)
            {
                total += Mathf.Abs(weight[i]);
            }

            float probability = 0;

            for (i = 0; i < max; i++)
            {
                probability += weight[i] / total;

                usedWeight.Add(probability);
            }
        }

        float ran = UnityEngine.Random.Range(0.0f, 1.0f);

        for (int i = 0; i < usedWeight.Count; i++)
        {
            if (ran < usedWeight[i])
            {
                return i;
            }
        }

        // Index 0 is the fallback when float rounding leaves the last cumulative value just under
        // a draw of 1.0.
        return 0;
    }

    /// <summary>
    /// Hands out outgoing connections in order and refills the queue from outconnections once it is
    /// empty, so successive finishes cycle through every output.
    /// </summary>
    private CConnection GetEveryWay()
    {
        if (everyWayList.Count <= 0)
        {
            everyWayList.AddRange(outconnections);
        }

        CConnection c = everyWayList[0];
        everyWayList.RemoveAt(0);
        return c;
    }

    public override bool Begin(CConnection conn)
    {
        if (inType == IN.OR)
        {
            return base.Begin(conn);
        }

        if (beginActiveConnections == null)
        {
            beginActiveConnections = new List<CConnection>();
        }

        if (conn != null && !beginActiveConnections.Contains(conn))
        {
            beginActiveConnections.Add(conn);
        }

        // Compares the number of distinct arrived connections with inconnections. Clearing the set
        // before the base call readies it for the next round.
        if (beginActiveConnections.Count == inconnections.Count)
        {
            beginActiveConnections.Clear();

            return base.Begin(conn);
        }

        return false;
    }

    public override void OnUpdateStart()
    {
        DoFinish();
    }

    public override void DoFinish()
    {
        RemoveFromList(ref root.processList);

        switch (outType)
        {
            case OUT.All:
                StartOutConnections(ref root.processList);
                break;
            case OUT.EveryWayGo:
                {
                    CConnection conn = GetEveryWay();
                    LogicNode node = conn.to;
                    if (!node.isActive)
                    {
                        if (node.Begin(conn))
                        {
                            root.processList.Add(node);
                        }
                    }
                }
                break;
            case OUT.Weighted:
                {
                    int i = CheckBuildWeight();

                    LogicNode node = outconnections[i].to;
                    if (!node.isActive)
                    {
                        if (node.Begin(outconnections[i]))
                        {
                            root.processList.Add(node);
                        }
                    }
                }
                break;
            case OUT.Random:
                {
                    int i = UnityEngine.Random.Range(0, outconnections.Count);

                    LogicNode node = outconnections[i].to;
                    if (!node.isActive)
                    {
                        if (node.Begin(outconnections[i]))
                        {
                            root.processList.Add(node);
                        }
                    }
                }
                break;
        }
    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }
}
