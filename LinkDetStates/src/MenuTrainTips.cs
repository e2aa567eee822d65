using UnityEngine;

/// <summary>
/// Popup pointing the player to the training tasks: it says whether chapter rewards are waiting
/// and opens the training task screen on request.
/// </summary>
public class MenuTrainTips : FlexibleMenu<MenuTrainTips>
{
    public UILabel m_Tips;

    public override void Initialize()
    {
        if (m_Tips != null)
        {
            string key = MenuTrainTask.HasCollectableQuest ? "_Collectable" : "_Tips";
            m_Tips.text = Localization.instance.Get(typeof(MenuTrainTips) + key);
        }
    }

    void OnGoto()
    {
        ReleaseObject();
        MenuTrainTask.m_BackTo = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.TRAIN_TASK);
    }

    void OnClose()
    {
        ReleaseObject();
    }
}
