using UnityEngine;

/// <summary>
/// Owns the drift race's in-game menus (HUD, start skills, pause) as ViewInGame does for the
/// classic race, and shows the rating bubbles (BubblePrefabs, indexed by EDriftWorldBubbleType)
/// for BubbleShowTime seconds.
/// </summary>
public class ViewInGameDrift : MonoBaseModule, IViewInGameDrift
{
    public Camera m_UICamera;
    public GameObject[] BubblePrefabs = new GameObject[0];
    public float BubbleShowTime = 1f;

    GameObject cachedGo = null;
    GameObject mBubble = null;

    protected override void Awake()
    {
        base.Awake();
        cachedGo = gameObject;
        if (m_UICamera != null)
        {
            ssGame.UICamera = m_UICamera;
        }
        MenuComponent<dwMenuInGame>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuInGame", false);
        MenuComponent<dwMenuStartSkill>.Create(this, cachedGo, m_UICamera, "UI/DriftWorld/dwMenuStartSkill", false);
        MenuComponent<MenuPause>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuPause", false);
    }

    /// <summary>
    /// Showing builds the menu on first use; hiding touches only a menu that exists.
    /// </summary>
    public void ShowMenuInGame(bool bShow)
    {
        if (bShow || MenuComponent<dwMenuInGame>.HasInstance)
        {
            MenuComponent<dwMenuInGame>.Instance.Visable(bShow);
        }
    }

    /// <summary>
    /// Hiding with bDestory also frees the start-skill menu, which is not shown again this round.
    /// </summary>
    public void ShowMenuStartSkill(bool bShow, bool bDestory = false)
    {
        if (!bShow && !MenuComponent<dwMenuStartSkill>.HasInstance)
        {
            return;
        }
        MenuComponent<dwMenuStartSkill>.Instance.Visable(bShow);
        if (!bShow && bDestory)
        {
            MenuComponent<dwMenuStartSkill>.ReleaseObject();
        }
    }

    public void ShowPauseMenu(bool pause)
    {
        if (pause || MenuComponent<MenuPause>.HasInstance)
        {
            MenuComponent<MenuPause>.Instance.Visable(pause);
        }
    }

    /// <summary>
    /// Pausing is offered while the race runs (count down and racing), not during the start show,
    /// the skill choice or the end.
    /// </summary>
    public bool CanShowPauseMenu()
    {
        IInGameMgr inGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>();
        if (inGameMgr == null)
        {
            return false;
        }
        InGameStep step = inGameMgr.GetCurStep();
        return step == InGameStep.CountDown || step == InGameStep.InRacing;
    }

    /// <summary>
    /// A new bubble replaces the one still shown.
    /// </summary>
    public void ShowBubble(EDriftWorldBubbleType eBubbleType)
    {
        int index = (int)eBubbleType;
        if (BubblePrefabs == null || index < 0 || index >= BubblePrefabs.Length || BubblePrefabs[index] == null)
        {
            return;
        }
        if (mBubble != null)
        {
            Destroy(mBubble);
        }
        mBubble = NGUITools.AddChild(cachedGo, BubblePrefabs[index]);
        Destroy(mBubble, BubbleShowTime);
    }

    public void DestoryViewInGame()
    {
        MenuComponent<dwMenuInGame>.ReleaseObject();
        MenuComponent<dwMenuStartSkill>.ReleaseObject();
        MenuComponent<MenuPause>.ReleaseObject();
        Destroy(gameObject);
    }

    public override void Release()
    {
        ShowMenuInGame(false);
        ShowPauseMenu(false);
    }
}
