/*
 * Builds the in-game UI on its UI camera. Awake registers the component as the shared instance
 * through m_View and hands m_UICamera to ssGame. It then may show a start or combo tutorial,
 * creates the HUD menu prefab that fits the current world mode, and creates a pause menu outside
 * IR mode. Start shows the HUD and hides the pause menu. Destroying the object clears score,
 * buffer and talk-bubble components on the same GameObject.
 */
using UnityEngine;

public class ViewInGame : MonoBehaviour
{
    public Camera m_UICamera;

    private static ssWeakRef<ViewInGame> m_View = new ssWeakRef<ViewInGame>(null);
    public static ViewInGame Instance { get { return m_View.Target; } }

    GameObject cachedGo = null;


    public void ShowPauseMenu(bool pause)
    {
        // Awake creates the pause menu only outside IR mode, so this guard keeps calls away from a
        // menu that was never created.
        if (ssGameWorld.Instance && !ssGameWorld.Instance.IsInIRMode)
        {
            MenuComponent<MenuPause>.Instance.Visable(pause);
        }
    }


    void Awake()
    {
        m_View.Target = this;

        cachedGo = this.gameObject;
        ssGame.UICamera = m_UICamera;

        bool enableCombo = ssGameWorld.EnableComboEnergyMode;
        // The "iComboTutor" flag stays 0 until the combo tutorial has been shown once. After that
        // it is set to 1, so the tutorial appears at most once per device unless the prefs are
        // reset.
        int iIsTutoral = PlayerPrefs.GetInt("iComboTutor",0);

        // The start tutorial takes precedence, so the combo tutorial is skipped in a tutorial game
        // even when its flag is still 0.
        if (ssGame.bTutorial)
        {
            MenuToturialStart tutor = MenuComponent<MenuToturialStart>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuTutorialStart", true);
            tutor.Visable(true);
        }
		else if(enableCombo && iIsTutoral == 0)
		{
			MenuTutorialCombo rec = MenuComponent<MenuTutorialCombo>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuTutorialCombo", true);
            rec.Visable(true);
            PlayerPrefs.SetInt("iComboTutor", 1);
		}
        // IR mode is tested first, so it wins if several mode flags are set. DF boss and station
        // shooting share one HUD prefab.
        if (ssGameWorld.Instance.IsInIRMode)
        {
            MenuComponent<MenuInGameIR>.Create(this, cachedGo, m_UICamera, "UI/ItemRace/MenuInGameIR", false);
        }
        else if (ssGameWorld.Instance.IsInMWMode)
        {
            MenuComponent<MenuInGame>.Create(this, cachedGo, m_UICamera, "UI/MostWanted/MenuInGameMW", false);
        }
        else if (ssGameWorld.Instance.IsInDFBossMode || ssGameWorld.Instance.IsInStationShootingMode)
        {
            MenuComponent<MenuInGame>.Create(this, cachedGo, m_UICamera, "UI/Fighter/MenuInGameDF", false);
        }
        else
        {
            MenuComponent<MenuInGame>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuInGame", false);
        }
        if (!ssGameWorld.Instance.IsInIRMode)
        {
            MenuComponent<MenuPause>.Create(this, cachedGo, m_UICamera, "UI/Normal/MenuPause", false);
        }
    }

    public void ForceClear()
    {
        ScoreAdded scoreAdded = GetComponent<ScoreAdded>();
        if (scoreAdded != null)
        {
            scoreAdded.Clear();
        }
        BufferAdded bufferAdded = GetComponent<BufferAdded>();
        if (bufferAdded != null)
        {
            bufferAdded.Clear();
        }
        TalkBubble talkBubble = GetComponent<TalkBubble>();
        if (talkBubble != null)
        {
            talkBubble.Clear();
        }
    }

    void OnDestroy()
    {
        ForceClear();
    }

    void Start()
    {
        // Clearing only depth keeps the colour already drawn by earlier cameras, so the UI draws
        // over the game view.
        m_UICamera.clearFlags = CameraClearFlags.Depth;
        // This runs after Awake, so the menu instance created there for the current mode already
        // exists.
        if (ssGameWorld.Instance.IsInIRMode)
        {
            MenuComponent<MenuInGameIR>.Instance.Visable(true);
        }
        else
        {
            MenuComponent<MenuInGame>.Instance.Visable(true);
        }
        if (ssGameWorld.Instance && !ssGameWorld.Instance.IsInIRMode)
        {
            MenuComponent<MenuPause>.Instance.Visable(false);
        }
        CoroutineManager.Init(Time.realtimeSinceStartup);
    }
}
