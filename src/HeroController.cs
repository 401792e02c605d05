using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's hero. It holds the stage's event queue and starts its first event.
/// </summary>
public class HeroController : MonoBehaviour
{
    public static HeroController INSTANCE;

    public List<StgEventAbs> events = new List<StgEventAbs>();

    public float hp = 100f;

    private int currentEvent = 0;

    void Awake()
    {
        INSTANCE = this;
    }

    void Start()
    {
        StartCurrentEvent();
    }

    public void StartCurrentEvent()
    {
        if (currentEvent >= events.Count)
        {
            return;
        }

        StgEventAbs stgEvent = events[currentEvent];
        currentEvent++;
        stgEvent.Start();
    }
}
