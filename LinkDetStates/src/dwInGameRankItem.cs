/*
 * Shows one rank row for one actor: initVehicleRank binds the actor, sets its name and background,
 * then UpdateRank takes the ranks held by the team and places the row by how many of them beat its
 * own rank, StepPosY per slot. Label and position are rewritten only when rank or slot differs
 * from LastRank or LastPos.
 */
using System.Collections.Generic;
using UnityEngine;

public class dwInGameRankItem : MonoBehaviour 
{
	private const int StepPosY = -34;
	private IActorMgr _mActorMgr;
	private IActorMgr mActorMgr 
	{
		get
		{
			if (_mActorMgr == null)
			{
				_mActorMgr = GamePub.GetInstance().GetModule<IActorMgr>() as IActorMgr;
			}
			return _mActorMgr;
		}
	}
	
	public UILabel RankLabel;
	public UILabel NameLabel;
	public GameObject MyVehicleBG;
	public GameObject DoubleBG;
	public GameObject SingleBG;
	
	private Vector3 ScrPos = new Vector3(30f, -50f, -10f);
	private int LastPos = -1;
	private int LastRank = -1;
	
	private IActor thisActor = null;
	private bool bMyVehicle = false;
	
	public void initVehicleRank(IActor pActor)
	{
		NameLabel.text = Localization.instance.Get("Thing_Name_" + pActor.GetVehicle().GetDataRes().iIndex);
		
		if (MyVehicleBG)
		{
			bMyVehicle = pActor.GetActorType() == ActorType.ActorTypePlayer;
			MyVehicleBG.SetActiveRecursively(bMyVehicle);
		}
		
		if (DoubleBG != null && SingleBG != null)
		{
			DoubleBG.SetActiveRecursively(false);
			SingleBG.SetActiveRecursively(false);
		}
		
		thisActor = pActor;
	}
	
	public void UpdateRank(List<int> RankList)
	{
		int UpdatePos = 0;
		int MyRank = mActorMgr.GetRankMgr().GetRankByActor(thisActor);
		if (LastRank != MyRank)
		{
			LastRank = MyRank;
			RankLabel.text = MyRank.ToString();
		}
		
		// Counts team ranks better than this actor's; with RankList {2, 4, 5} and MyRank 4 the
		// slot is 1, so y becomes -50 + 1 * -34 = -84.
		for (int i = 0; i < RankList.Count; ++i)
		{
			if (RankList[i] < MyRank)
			{
				UpdatePos++;
			}
		}
		
		if (LastPos != UpdatePos)
		{
			LastPos = UpdatePos;
			transform.localPosition = new Vector3(ScrPos.x, ScrPos.y + UpdatePos * StepPosY, ScrPos.z);
	
			if (!bMyVehicle && DoubleBG != null && SingleBG != null)
			{
				// Both backgrounds get the same value, true on slots 1 and 3, false on 0, 2 and 4;
				// the player's own row keeps neither.
				bool bOdd = ((UpdatePos + 1) % 2 == 0);
				DoubleBG.SetActiveRecursively(bOdd);
				SingleBG.SetActiveRecursively(bOdd);
			}
		}
	}
}
