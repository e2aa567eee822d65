using UnityEngine;

/// <summary>
/// Full-screen effects of the item race (the nitro streaks...): Effects[type] is shown while at
/// least one buffer of that type is active on the player.
/// </summary>
public class irScreenEffectMgr : MonoBehaviour
{
    /// <summary>Effect objects by IR_SCREEN_EFFECT_TYPE.</summary>
    public GameObject[] Effects;

    private static irScreenEffectMgr instance;
    /// <summary>
    /// Per-type count of active requests. An effect turns off only when its count returns to 0, so
    /// overlapping buffers of one type keep it shown.
    /// </summary>
    private int[] activeCount;

    public static irScreenEffectMgr Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
        // With no Effects array the counts are empty, and every Active and Deactive call returns
        // at once.
        activeCount = new int[Effects != null ? Effects.Length : 0];
        for (int i = 0; i < activeCount.Length; i++)
        {
            if (Effects[i] != null)
            {
                Effects[i].SetActiveRecursively(false);
            }
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Active(IR_SCREEN_EFFECT_TYPE type)
    {
        int index = (int)type;
        if (type == IR_SCREEN_EFFECT_TYPE.NONE || activeCount == null || index >= activeCount.Length)
        {
            return;
        }
        activeCount[index]++;
        if (Effects[index] != null)
        {
            Effects[index].SetActiveRecursively(true);
        }
    }

    public void Deactive(IR_SCREEN_EFFECT_TYPE type)
    {
        int index = (int)type;
        // A Deactive at count 0 is ignored, so extra calls cannot push the count below zero and
        // cut a later activation short.
        if (type == IR_SCREEN_EFFECT_TYPE.NONE || activeCount == null || index >= activeCount.Length || activeCount[index] == 0)
        {
            return;
        }
        activeCount[index]--;
        if (activeCount[index] == 0 && Effects[index] != null)
        {
            Effects[index].SetActiveRecursively(false);
        }
    }
}
