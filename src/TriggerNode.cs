/*
 * An abstract base for nodes that react when a measured distance comes within a radius.
 * TriggerUpdate runs a three-state machine, one step per call. It enters when TriggerDistance is
 * at most triggerRadius and stays triggering until the distance reaches triggerExitRadius. After
 * an exit it may enter again only once more than triggerInterval seconds have passed since the
 * last entry. Subclasses supply the distance and the enter, update and exit callbacks.
 */
using UnityEngine;

/// <summary>
/// 是Trigger类型的节点，一般Trigger类型节点
/// 用于判断附近是否进入指定范围，如果已经
/// 开始那边需要处理之类的，否则无效，该节点下
/// 的子node不会再次运行
/// </summary>
public abstract class TriggerNode : LogicNode
{
    public enum TRIGGER_STATE
    {
        NO_TRIGGER,
        TRIGGERING,
        TRIGGERED
    }

    public bool isTrigger;
    public Vector3 triggerPosition;

    public abstract void OnTriggerEnter();
    public abstract void OnTriggerUpdate();
    public abstract void OnTriggerExit();

    public float triggerRadius = 10;
    public float triggerExitRadius = 20;
    public float triggerInterval = 20;

    private float lastTriggerTime;

    private TRIGGER_STATE triggerState = TRIGGER_STATE.NO_TRIGGER;

    private float tmpTime;

    public abstract float TriggerDistance();

    public void TriggerUpdate()
    {
        switch (triggerState)
        {
            case TRIGGER_STATE.NO_TRIGGER:
                // tmpTime counts calls, not seconds, so the distance check passes only on every
                // second call while idle.
                tmpTime += 1;
                if (tmpTime > 1)
                {
                    tmpTime = 0;
                    if (TriggerDistance() <= triggerRadius)
                    {
                        OnTriggerEnter();
                        triggerState = TRIGGER_STATE.TRIGGERING;
                        lastTriggerTime = Time.time;
                    }
                }
                break;
            case TRIGGER_STATE.TRIGGERING:
                // While triggering, the distance is checked on every call, and OnTriggerUpdate
                // runs on each call until the exit.
                if (TriggerDistance() >= triggerExitRadius)
                {
                    triggerState = TRIGGER_STATE.TRIGGERED;
                    OnTriggerExit();
                }
                else
                {
                    OnTriggerUpdate();
                }
                break;
            case TRIGGER_STATE.TRIGGERED:
                tmpTime += 1;
                if (tmpTime > 1)
                {
                    tmpTime = 0;
                    if (TriggerDistance() <= triggerRadius && (Time.time - lastTriggerTime) > triggerInterval)
                    {
                        OnTriggerEnter();
                        triggerState = TRIGGER_STATE.TRIGGERING;
                        lastTriggerTime = Time.time;
                    }
                }
                break;
        }
    }
}
