/*
 * Base for events: Initialize stores the distance and clears the list of generated mechas.
 * StartEvent and EndEvent invoke their callback and then clear it, so each callback runs once per
 * assignment. EndEvent also sets bEventEnd.
 */
using System.Collections.Generic;

public class dfBaseEvent
{
    public delegate void dfEventDelegate();
    public dfEventManager.DF_EVENT_TYPE eEventType;
    public bool bEventEnd;
    public uint EventDeistance;

    public dfEventDelegate OnStartEvent;
    public dfEventDelegate onEndEvent;
    public List<dfMecha> ListGenMecha = new List<dfMecha>();

    public dfBaseEvent()
    {

    }

    public virtual void Initialize(uint dwEventDistance)
    {
        this.EventDeistance = dwEventDistance;
        this.ListGenMecha.Clear();
    }
    public virtual void StartEvent()
    {
        if (OnStartEvent != null)
        {
            OnStartEvent();

            OnStartEvent = null;
        }
    }
    public virtual void Update(float deltaTime)
    { 
    }

    public virtual void TriggerEndEvent()
    { 
    }

    /// <summary>
    /// Only removes the mecha from ListGenMecha; a mecha not in the list is ignored.
    /// </summary>
    public virtual void MechaRecycle(dfMecha Mecha)
    {
        this.ListGenMecha.Remove(Mecha);
    }

    public virtual void EndEvent()
    {
        if (onEndEvent != null)
       {
            onEndEvent();
            onEndEvent = null;
       }

        bEventEnd = true;
    }
}
