/*
 * Sets up the end-of-game screen and opens the result menu that fits the finished race. Awake
 * registers the instance and caches its GameObject. Start stops the UI camera from clearing, hands
 * it to ssGame and detaches the car camera from its parent. SetGameEndMode builds the chosen menu
 * under this object and makes it visible.
 */
using UnityEngine;

public class ViewGameEnd : MonoBehaviour {

    #region Member variable
    public Camera m_UICamera;
    public Transform m_CameraCar;
	private static ViewGameEnd m_View = null;

    private GameObject cachedGo;

	#endregion

	#region public

	public static ViewGameEnd Instance {
		get
		{
			return m_View;
		}
	}

	#endregion

	#region Member Func.
	private void Awake() {
		m_View = this;
        cachedGo = gameObject;
	}
		
	void Start () {
        m_UICamera.clearFlags = CameraClearFlags.Nothing;
		ssGame.UICamera = m_UICamera;
		m_CameraCar.parent = null;
	}

    public void SetGameEndMode(Protocol.GameMode raceMode) {
        // The WorldPVP start mode takes precedence over raceMode. PVP and DISTANCE share one menu,
        // and any other mode gets the normal menu.
        if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP) {
            WorldPVPSettle wpvps = MenuComponent<WorldPVPSettle>.Create(null, cachedGo, m_UICamera, "UI/PVP/WorldPVPSettle", true);
            WorldPVPSettle.m_ShowResultInGarage = false;
            wpvps.Visable(true);
        } else if (raceMode == Protocol.GameMode.PVP || raceMode == Protocol.GameMode.DISTANCE) {
			MenuEndPVP view = MenuComponent<MenuEndPVP>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuEndPVP", true);
			view.Visable(true);
		} else if (raceMode == Protocol.GameMode.IR) {
			irMenuEndIR view = MenuComponent<irMenuEndIR>.Create(null, cachedGo, m_UICamera, "UI/ItemRace/irMenuEndIR", true);
			view.Visable(true);
		} else {
			MenuEndNormal view = MenuComponent<MenuEndNormal>.Create(null, cachedGo, m_UICamera, "UI/Normal/MenuEndNormal", true);
			view.Visable(true);
		}
	}
	#endregion

}
