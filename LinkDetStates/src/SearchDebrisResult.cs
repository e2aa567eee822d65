/*
 * Shows the outcome of a fire-fragment exploration from the server reply: an alien-encounter
 * marker, a crit count and a grid of awards. A result sound plays at once and a crit sound after
 * CritSoundTime. The caller's FinishCallBack is kept and fired from OnClose when the panel is
 * destroyed.
 */
using UnityEngine;

public class SearchDebrisResult : MonoBehaviour {
    public delegate void FinishCallBack();

    /// <summary>
    /// Set only when Init gets a non-null para; otherwise OnClose has nothing to call.
    /// </summary>
    private FinishCallBack FinishCallBackFunc;
    public Transform MultiTrans;
    public Transform ComboTrans;
    public UILabel ComboNumLabel;
    public UIGrid Grid;
    public CommonGridItem ItemResultPrefab;

    public float CritSoundTime = 1.0f;

	public void Init (bool bMulti, Protocol.CSResExploreFireFragPara para, FinishCallBack finishCallBackFunc) {
        if (para != null)
        {
            FinishCallBackFunc = finishCallBackFunc;

            // 是否出现遭遇外星人提示
            ssUtil.SetObjActive(MultiTrans, bMulti);

            // 显示连击数
            if (ComboNumLabel != null)
            {
                ComboNumLabel.text = para.bCritCnt.ToString();
                // The combo block shows only for a positive count; with 0 the label still reads 0
                // but its block is hidden.
                ssUtil.SetObjActive(ComboTrans, (para.bCritCnt > 0));
            }

            // 奖励显示
            if (Grid != null && ItemResultPrefab)
            {
                for (int i = 0; i < para.bAwardNum; ++i)
                {
                    Protocol.AwardInfo info = para.astAwardArray[i];
                    if (info != null)
                    {
                        CommonGridItem item = GameObject.Instantiate(ItemResultPrefab) as CommonGridItem;
                        if (item != null)
                        {
                            item.Init(info);
                            item.transform.parent = Grid.transform;
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localRotation = Quaternion.identity;
                            item.transform.localScale = Vector3.one;
                        }
                    }
                }
                Grid.Reposition();

                // SendMessage calls any Reposition method on components of the grid's GameObject a
                // second time; DontRequireReceiver keeps it from logging an error when none
                // exists.
                Grid.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
            }
        }

        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.debrisResult, ssUtil.ZeroVect);
        }
        // Invoke runs PlayCritSound by name after CritSoundTime seconds, whatever the crit count
        // and even when para was null.
        Invoke("PlayCritSound", CritSoundTime);
	}

    void PlayCritSound()
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.crit, ssUtil.ZeroVect);
        }
    }

	void OnClose () {
        // Destroy takes effect at the end of the frame, so the callback below still runs while
        // this object exists.
        GameObject.Destroy(this.gameObject);

        if (FinishCallBackFunc != null)
        {
            FinishCallBackFunc();
        }
	}
}
