/*
 * Builds and drives the end-of-round screen for a drift race. ShowViewGameEndUI first runs Init,
 * which reuses the scene object dwViewGameEnd or instantiates its prefab, and makes that object's
 * camera the game's UI camera. Init also stores the round result and creates a rank menu plus
 * either a victory or a defeat dialog, chosen by bResult. The rank menu is then shown and the
 * dialog hidden. ShowMenuEndRound later toggles that dialog, plays the matching music and fills it
 * from the stored result. Both show methods read m_Para, so Init has to run before either one.
 */
using UnityEngine;

public class ViewGameEndDrift: MonoBaseModule,IViewGameEndDrift
{
	GameObject GameUIObject =null;
 	Camera m_UICamera = null;
 	Protocol.CSResDriftEndRound m_Para ;
	private void Init(Protocol.CSResDriftEndRound para)
	{
		Logger.DebugLog("[ViewGameEndDrift]init!");
		GameUIObject = GameObject.Find("dwViewGameEnd");
		if(GameUIObject == null)//when scene is not load complete,find is null
		{
			string strPrefabPath = "UI/DriftWorld/dwViewGameEnd";

			UnityEngine.Object prefabObj = Resources.Load(strPrefabPath);
			if(prefabObj != null )
			{	
				GameUIObject = GameObject.Instantiate(prefabObj, new Vector3(0,-100,0), Quaternion.identity) as GameObject;
			}
			else
			{
				// Without the prefab nothing is set up: m_Para keeps its previous value and no
				// menus are created.
				return;
			}
		}
		
		if(GameUIObject != null)
		{
			Transform NGUICameraTransform = GameUIObject.transform.Find("Camera");
			if(NGUICameraTransform)
			{
				m_UICamera = NGUICameraTransform.GetComponent<Camera>();
				// Clearing nothing makes this camera draw the UI over whatever has already been
				// rendered.
				m_UICamera.clearFlags = CameraClearFlags.Nothing;
				ssGame.UICamera = m_UICamera;
			}
		}

		m_Para = para;

		if(GameUIObject != null )
		{
			MenuComponent<dwMenuRoundRank>.Create(this, GameUIObject, m_UICamera, "UI/DriftWorld/dwMenuRoundRank");
			// The same nonzero test in ShowMenuEndRound picks which dialog instance to toggle, so
			// the two checks must stay in step.
			if(m_Para.bResult!=0)//0 for lost
			{
				MenuComponent<dwDialogDriftEndRoundScucess>.Create(this, GameUIObject, m_UICamera,"UI/DriftWorld/dwDialogDriftEndRoundScucess");
			}
			else
			{
				MenuComponent<dwDialogDriftEndRoundFailure>.Create(this, GameUIObject, m_UICamera, "UI/DriftWorld/dwDialogDriftEndRoundFailure");
			}

		}
	}

	public void ShowViewGameEndUI(Protocol.CSResDriftEndRound para)
	{
		Init(para);
		ShowMenuRank(true);
		ShowMenuEndRound(false);
	}
	public void Release()
	{

	}
	void Update()
	{
	}
	public void ShowMenuEndRound(bool bShow)
	{
		if(bShow)
		{
			// Showing the result first pops up the team grade menu.
			dwCarTeamGradeData.PopUpdwMenuCarTeamGrade();
		}
		if(m_Para.bResult!=0)//0 for lost
		{
			MenuComponent<dwDialogDriftEndRoundScucess>.Instance.Visable(bShow);
			if(bShow)
			{
				//加载胜利UI声音
				if (ssAudioManager.Instance != null )
				{
					// The music is played only when an audio manager instance exists.
					ssAudioManager.PlayBGM(BGStatus.BGS_GAME_Victory,true);
				}
				//加载胜利UI声音
				MenuComponent<dwDialogDriftEndRoundScucess>.Instance.FillData(m_Para);
			}
		}
		else
		{
			MenuComponent<dwDialogDriftEndRoundFailure>.Instance.Visable(bShow);
			if(bShow)
			{
				//加载失败UI声音
				if (ssAudioManager.Instance != null )
				{
					ssAudioManager.PlayBGM(BGStatus.BGS_GAME_Failure,true);
				}
				//加载失败UI声音
				MenuComponent<dwDialogDriftEndRoundFailure>.Instance.FillData(m_Para);
			}
		}
	}
	public void ShowMenuRank(bool bShow)
	{
		MenuComponent<dwMenuRoundRank>.Instance.Visable(bShow);
		if(bShow)
		{
			MenuComponent<dwMenuRoundRank>.Instance.FillData(m_Para);
		}
	}
}
