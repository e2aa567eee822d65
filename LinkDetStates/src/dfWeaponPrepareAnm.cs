using System;
using UnityEngine;

/// <summary>
/// The animation that readies a boss weapon (a cannon swinging out): Prepare plays prepareAnm (or
/// doublePrepareAnm for a double shot) on anmNode, and the weapon may fire after prepareTime
/// seconds of it. While paused (the boss is off its lane) the time does not run.
/// </summary>
[Serializable]
public class dfWeaponPrepareAnm
{
    public Animation anmNode;
    public string prepareAnm;
    public string doublePrepareAnm;
    public float prepareTime = 0.5f;

    [NonSerialized]
    public bool BePaused;

    private float timer;
    private bool preparing;

    public void Prepare(bool bUseDoubleAnm)
    {
        timer = 0f;
        preparing = true;
        BePaused = false;
        string clip = (bUseDoubleAnm && !string.IsNullOrEmpty(doublePrepareAnm)) ? doublePrepareAnm : prepareAnm;
        if (anmNode != null && !string.IsNullOrEmpty(clip) && anmNode.GetClip(clip) != null)
        {
            anmNode.Play(clip);
        }
    }

    public void Update()
    {
        if (preparing && !BePaused)
        {
            timer += Time.deltaTime;
        }
    }

    public bool CanWeaponLaunch()
    {
        return preparing && timer >= prepareTime;
    }
}
