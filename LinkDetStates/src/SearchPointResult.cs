/*
 * Pops up a search-point reward: it shows the combo visual for the given level and the amount
 * gained, plays a sound, and destroys itself after LifeTime seconds.
 */
using UnityEngine;

public class SearchPointResult : MonoBehaviour {
    public Transform CombosRoot;
    public UILabel NumberLabel;
    public float LifeTime = 5.0f;
    public string MultiColor = "[FFFF00]";

    public void Init(int nComboLevel, uint dwGetBaseNum, int nGetRatio)
    {
        // 设置连击表现
        if (CombosRoot != null)
        {
            CombosRoot.gameObject.SetActiveRecursively(false);

            // Only the child named Lv plus the level is shown, so level 2 shows Lv2; a level with
            // no matching child leaves them all hidden.
            Transform ComboShowTrans = CombosRoot.Find("Lv" + nComboLevel);
            if (ComboShowTrans != null)
            {
                ComboShowTrans.gameObject.SetActiveRecursively(true);
            }
        }

        // 设置数值
        if (NumberLabel != null)
        {
            // In C# a uint times an int is computed as a long, so 50 and 3 give "+150". A ratio
            // above 1 wraps the text in MultiColor and NGUI's [-] close, giving [FFFF00]+150[-].
            NumberLabel.text = "+" + dwGetBaseNum * nGetRatio;

            if (nGetRatio > 1)
            {
                NumberLabel.text = MultiColor + NumberLabel.text + "[-]";
            }
        }

        // 到时间销毁
        GameObject.Destroy(this.gameObject, LifeTime);

        // 声音
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.quest, ssUtil.ZeroVect);
        }
    }
}
