/*
 * Runs the tutorial timeline as a single coroutine started by StartRout. The coroutine resets the
 * tutorial state manager to state 0 and prepares the camera and buttons. It then alternates
 * between applying the setup for a step and polling, once per frame, until the manager's current
 * state index passes a threshold. At those points it changes the player's scale, the combo timing,
 * the spawned vehicles and the jump button, and it ends by starting gas consumption.
 */
using UnityEngine;
using System.Collections;
using LinkDetStates;

/******************************************/

public class TutorRoutineProc : SimpMonoSingleton<TutorRoutineProc>
{
	//-------------
	private bool m_bCanUIPause = false;

    public bool CanUIPause()
    { return m_bCanUIPause; }
	
	//-------------
	private float m_fInitComboChaMinInternal = -1.0f;
	
	void Awake() {
		SetStPointer(this);
    }
	
	void OnDestroy() {
		SetStPointer(null);
    }
	
	public void StartRout()
	{
		StartCoroutine(CoroutineProc());
	}
	
	private void _ChangeCamera()
	{
		// MainCameraID is set to 2 only for the switch and the previous id is put back, so the
		// global setting is unchanged afterwards.
		int iTempID = ssGame.MainCameraID;
		ssGame.MainCameraID = 2;
        ssGameWorld.Instance.SwitchMainCamera(false,0f);
		ssGame.MainCameraID = iTempID;
	}
	
	private void _SetLongCha(bool bLongCha)
	{
		if (bLongCha)
		{
			ssPlayerVehicle.Instance.ScaleCha(new Vector3(1.0f, 1.0f, 1.5f), 0.0f);
		}
		else
		{
			// Scales z by 2/3, the inverse of the 1.5 used above.
			ssPlayerVehicle.Instance.ScaleCha(new Vector3(1.0f, 1.0f, 2.0f/3.0f), 0.0f);
		}
	}
	
	private void _SetLongComboCha(bool bLongComboCha)
	{
		MiniBoostBuffer compt = (ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_MINIBOOST)) as MiniBoostBuffer;
		if (bLongComboCha)
		{	
			// The original interval is kept so the false branch can restore it. The -1 initial
			// value means nothing has been saved, and then a restore leaves the interval
			// unchanged.
			m_fInitComboChaMinInternal = compt.ComboChaMinInternal;
			compt.ComboChaMinInternal = 100;
		}
		else
		{
			if (m_fInitComboChaMinInternal >= 0.0f)
			{
				compt.ComboChaMinInternal = m_fInitComboChaMinInternal;
			}
		}
	}
	
	IEnumerator CoroutineProc()
	{
		MenuToturialStart tutorMain = MenuToturialStart.Instance;
		
		tutorMain.m_tutStartStateMgr.SetState(0);
		
		//for the camera mask coming
		yield return 0;
		
        ///////////第0项///////////
		//Camera
		_ChangeCamera();
		
		//Btn
		LinkDetStates.InputKey.NormAllBtn0(tutorMain);
		
		yield return new WaitForSeconds(0.5f);
		// UI pause becomes allowed only from here, half a second after setup.
		m_bCanUIPause = true;
		
        ///////////第1项///////////
		//Player
		_SetLongCha(true);
		
        //第一项结束后goto 第2项///
		while (3 >= tutorMain.m_tutStartStateMgr.GetCurIState())
		{
			// Polls once per frame and exits once the manager reaches state 4; the later loops
			// wait in the same way for states 11, 30, 31 and 33.
			yield return 0;
		}
		
        ///////////第2项///////////
		//NPC
		tutorMain.GenNormalCar(120.0f, 0);
		tutorMain.GenNormalCar(300.0f, 0);
		tutorMain.GenNormalCar(330.0f, 1);
		tutorMain.GenNormalCar(360.0f, 0);
		tutorMain.GenNormalCar(390.0f, 1);
		
        //第二项结束后goto 第3项///
		while (10 >= tutorMain.m_tutStartStateMgr.GetCurIState())
		{
			yield return 0;
		}
		
        ///////////第3项///////////
		//Player && Pass
		_SetLongComboCha(true);
		
        //第三项结束后goto 第4项///
		while (29 >= tutorMain.m_tutStartStateMgr.GetCurIState())
		{
			yield return 0;
		}
		
        ///////////第4项///////////
		//Pass
		tutorMain.GenTruck(100.0f, 0);
		
		//Player
		_SetLongComboCha(false);
		// Both player changes made in steps 1 and 3 are undone here.
		_SetLongCha(false);
		
        //第四项结束后goto 第5项///
		while (30 >= tutorMain.m_tutStartStateMgr.GetCurIState())
		{
			yield return 0;
		}
		
        ///////////第5项///////////
		//Btn
		MenuToturialStart.ETutCtrlBtn EFB_Jump = MenuToturialStart.ETutCtrlBtn.EFB_Jump;
		tutorMain.SetBtnState(EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Normal);
		tutorMain.PresentBtnState(EFB_Jump);

        //第五项结束后goto 第6项///
        while(32 >= tutorMain.m_tutStartStateMgr.GetCurIState())
		{
			yield return 0;
		}
		
        ///////////第6项///////////
        yield return new WaitForSeconds(1.5f);
		
        LinkDetStates.InputKey.NormAllBtn1(tutorMain);
		
		// A fixed delay before gas consumption starts; it does not wait on any state.
		yield return new WaitForSeconds(11.5f);

		tutorMain.ShowAndStartConsumeGas();
		
	}
}
