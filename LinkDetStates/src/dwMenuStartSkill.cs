/*
 * Plays the pre-race "start skill" screen, which shows both teams' cars and the skills they strike
 * on each other. RebuildWidget sets the team names, hides the buttons and no-skill tips, spawns
 * one row per car from dwNetWorkManager.DriftGameDataParam, and then starts a timed sequence.
 * After 2 s the player's rows release their skills, which come back through AddStrikedSkillByPos
 * into the target rows, and the icons appear 1 s later. OnNextShow switches to the enemy turn, and
 * OnStartGame ends the screen by moving the in-game manager to the countdown step. When a side has
 * no skills, a tip shows for 3 s and the sequence then advances on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dwMenuStartSkill : MenuComponent<dwMenuStartSkill>
{
	IInGameMgr _mInGameMgr;
	/// <summary>
	/// Looked up from GamePub on first use and cached; while the lookup returns null it is retried
	/// on each access.
	/// </summary>
	IInGameMgr mInGameMgr
	{
		get
		{
			if(_mInGameMgr == null)
			{
				_mInGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>();
			}
			return _mInGameMgr;
		}
	}

	IDwInGameTutorialMgr _mDwTutorialMgr;
	IDwInGameTutorialMgr mDwTutorialMgr
	{
		get
		{
			if(_mDwTutorialMgr == null)
			{
				_mDwTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
			}
			return _mDwTutorialMgr;
		}
	}

	public UILabel			MyTeamName;
	public UILabel			EnemyTeamName;
	public dwMenuStartSkillCarItem		resMyCarItem;
	public Transform		MyCarListNode;
	public dwMenuStartSkillCarItem		resEnemyCarItem;
	public Transform		EnemyCarListNode;
	public GameObject		NextButton;
	public GameObject		StartGameButton;
	public GameObject		NoSkillTipsMine;
	public GameObject		NoSkillTipsEnemy;
	/// <summary>
	/// A row's index in these lists is the car position that AddStrikedSkillByPos targets.
	/// </summary>
	private List<dwMenuStartSkillCarItem>	ListMyCarItem = new List<dwMenuStartSkillCarItem>();
	private List<dwMenuStartSkillCarItem>	ListEnemyCarItem = new List<dwMenuStartSkillCarItem>();
	/// <summary>
	/// Row i sits at y = -i*ItemHeightInterval, so with 100 the third row (i = 2) is at -200.
	/// </summary>
	public float		ItemHeightInterval = 100f;

	// Use this for initialization
	void Awake () {

	}

	void Start()
	{
	}

	public override void RebuildWidget()
	{
		// InitCarItem runs last because it starts the timed sequence, which relies on the tips and
		// buttons already being hidden.
		InitTeamName();
		InitButton();
		InitNoSkillTips();
		InitCarItem();
	}

	/// <summary>
	/// Both branches hide both buttons; ShowMySkill and ShowEnemySkill turn them back on outside
	/// the tutorial.
	/// </summary>
	void InitButton()
	{
		if(mDwTutorialMgr.InTutorial())
		{
			if(NextButton != null)
			{
				NextButton.SetActiveRecursively(false);
			}
			if(StartGameButton != null)
			{
				StartGameButton.SetActiveRecursively(false);
			}
		}
		else
		{
			if(NextButton != null)
			{
				NextButton.SetActiveRecursively(false);
			}
			if(StartGameButton != null)
			{
				StartGameButton.SetActiveRecursively(false);
			}
		}
	}

	void InitTeamName()
	{
		if(MyTeamName != null)
		{
			// The player's nickname is shortened by ssUtil.ShortName before display.
			MyTeamName.text = ssUtil.ShortName(ssPlayerInfo.NickName, 6);
		}
		if(EnemyTeamName != null)
		{
			if(dwNetWorkManager.bTutorialGame)
			{
				EnemyTeamName.text = Localization.instance.Get("DW_Tutorial_EnemyTeamName");
			}
			else
			{
				EnemyTeamName.text = dwStationCfg.GetRivalName();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void InitNoSkillTips()
	{
		HideNoSkillTipsMine();
		HideNoSkillTipsEnemy();
	}

	void ShowNoSkillTipsMine()
	{
		if(NoSkillTipsMine != null)
		{
			NoSkillTipsMine.SetActiveRecursively(true);
		}
	}

	void HideNoSkillTipsMine()
	{
		if(NoSkillTipsMine != null)
		{
			NoSkillTipsMine.SetActiveRecursively(false);
		}
	}

	void ShowNoSkillTipsEnemy()
	{
		if(NoSkillTipsEnemy != null)
		{
			NoSkillTipsEnemy.SetActiveRecursively(true);
		}
	}
	
	void HideNoSkillTipsEnemy()
	{
		if(NoSkillTipsEnemy != null)
		{
			NoSkillTipsEnemy.SetActiveRecursively(false);
		}
	}

	void InitCarItem()
	{
		// Clearing restarts positions at 0, so the new rows line up with the skill positions in
		// the current game data.
		ListMyCarItem.Clear();
		ListEnemyCarItem.Clear();
		// If the game data or either row template is missing, no rows are built, the sequence
		// never starts and no sound plays.
		if(dwNetWorkManager.DriftGameDataParam != null && resMyCarItem != null && resEnemyCarItem != null)
		{
			for(int i = 0; i < dwNetWorkManager.DriftGameDataParam.bMyCarNum; i++)
			{
				dwMenuStartSkillCarItem TemCarItem = MonoBehaviour.Instantiate(resMyCarItem, Vector3.zero, Quaternion.identity) as dwMenuStartSkillCarItem;
				if(TemCarItem != null)
				{
					TemCarItem.transform.parent = MyCarListNode;
					TemCarItem.transform.localPosition = new Vector3(0f, -i*ItemHeightInterval, 0f);
					TemCarItem.transform.localScale = Vector3.one;
					// Passes the row index, which sets the alternating background, and whether the
					// row belongs to the player's team, which decides where its skills land.
					TemCarItem.InitCarItem(i, dwNetWorkManager.DriftGameDataParam.astMyCarParam[i], true);
					ListMyCarItem.Add(TemCarItem);
				}
			}

			for(int i = 0; i < dwNetWorkManager.DriftGameDataParam.bRivalCarNum; i++)
			{
				dwMenuStartSkillCarItem TemCarItem = MonoBehaviour.Instantiate(resEnemyCarItem, Vector3.zero, Quaternion.identity) as dwMenuStartSkillCarItem;
				if(TemCarItem != null)
				{
					TemCarItem.transform.parent = EnemyCarListNode;
					TemCarItem.transform.localPosition = new Vector3(0f, -i*ItemHeightInterval, 0f);
					TemCarItem.transform.localScale = Vector3.one;
					TemCarItem.InitCarItem(i, dwNetWorkManager.DriftGameDataParam.astRivalCarParam[i], false);
					ListEnemyCarItem.Add(TemCarItem);
				}
			}


			StartCoroutine(ShowSkill());

			//开火声音
			if (ssAudioManager.Instance != null )
			{
				ssAudioManager.Instance.playEffect(SoundEffectType.SwordHitting, Vector3.zero);
			}
		}
	}

	public IEnumerator ShowSkill()
	{
		// Gives the screen's UI 2 s to appear before the first skill release.
		yield return new WaitForSeconds(2f);//wait for ui show

		StartCoroutine(ShowMySkill());
	}

	public IEnumerator ShowMySkill()
	{
		if(!mDwTutorialMgr.InTutorial())
		{
			ShowNextButton(true);
		}
		ShowStartGameButton(false);
		
		if(dwNetWorkManager.MyTeamStartSkillNum > 0)
		{
			// Empties every row's hit list so the icons show only this turn's hits.
			ClearAllStrikedSkill();
			// Each row's ReleaseSkill pushes its hits through AddStrikedSkillByPos into rows on
			// either team.
			ReleaseSkill(ListMyCarItem);
			
			yield return new WaitForSeconds(1f);//wait for release skill effect dispappear
			ShowStrikedSkillItem();

			if(mDwTutorialMgr.InTutorial())
			{
				// In the tutorial the Next button stays hidden, and the tutorial manager is asked
				// for the matching talk step.
				mDwTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.StartSkill_Talk);
			}
		}
		else
		{
			ShowNoSkillTipsMine();
			yield return new WaitForSeconds(3f);//show no skill tips effect

			// With no player skills, the enemy turn starts by itself once the 3 s tip has shown.
			OnNextShow();
		}
	}

	void OnNextShow()
	{
		HideNoSkillTipsMine();
		// Stopping first cancels any wait still pending in the player's turn, so the enemy turn is
		// then started only once.
		StopAllCoroutines();
		StartCoroutine(ShowEnemySkill());
	}

	public void ShowNextButton(bool bShow)
	{
		if(NextButton != null)
		{
			NextButton.SetActiveRecursively(bShow);
		}
	}

	public void ShowStartGameButton(bool bShow)
	{
		if(StartGameButton != null)
		{
			StartGameButton.SetActiveRecursively(bShow);
		}
	}

	public IEnumerator ShowEnemySkill()
	{
		ShowNextButton(false);
		if(!mDwTutorialMgr.InTutorial())
		{
			ShowStartGameButton(true);
		}

		if(dwNetWorkManager.EnemyTeamStartSkillNum > 0)
		{
			// If the player's hits are still on screen, they shrink away over 1 s before the enemy
			// releases its skills.
			if(dwNetWorkManager.MyTeamStartSkillNum > 0)
			{
				HideStrikedSkillItem();
				yield return new WaitForSeconds(1f);//wait for striked skill effect disappear
			}
			ClearAllStrikedSkill();
			ReleaseSkill(ListEnemyCarItem);
			
			yield return new WaitForSeconds(1f);//wait for release skill effect dispappear
			ShowStrikedSkillItem();

			if(mDwTutorialMgr.InTutorial())
			{
				mDwTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.StartEnemySkill_Talk);
			}
		}
		else
		{
			ShowNoSkillTipsEnemy();
			yield return new WaitForSeconds(3f);//show no skill tips effect

			OnStartGame();
		}
	}

	void OnStartGame()
	{
		// Stops any pending skill waits before the race moves to the countdown step.
		StopAllCoroutines();
		if(mInGameMgr != null)
		{
			mInGameMgr.EnterStep(InGameStep.CountDown);
		}
	}

	void ClearAllStrikedSkill()
	{
		for(int i = 0; i < ListMyCarItem.Count; i++)
		{
			ListMyCarItem[i].ClearStrikedSkill();
		}
		for(int i = 0; i < ListEnemyCarItem.Count; i++)
		{
			ListEnemyCarItem[i].ClearStrikedSkill();
		}
	}

	void ReleaseSkill(List<dwMenuStartSkillCarItem> ListCarItem)
	{
		for(int i = 0; i < ListCarItem.Count; i++)
		{
			ListCarItem[i].ReleaseSkill();
		}
	}

	void ShowStrikedSkillItem()
	{
		for(int i = 0; i < ListMyCarItem.Count; i++)
		{
			ListMyCarItem[i].ShowSkillIcon();
		}
		for(int i = 0; i < ListEnemyCarItem.Count; i++)
		{
			ListEnemyCarItem[i].ShowSkillIcon();
		}
	}

	void HideStrikedSkillItem()
	{
		for(int i = 0; i < ListMyCarItem.Count; i++)
		{
			ListMyCarItem[i].HideSkillIconSlowly();
		}
		for(int i = 0; i < ListEnemyCarItem.Count; i++)
		{
			ListEnemyCarItem[i].HideSkillIconSlowly();
		}
	}

	/// <summary>
	/// IsStrikeMyTeam picks the list; a position at or beyond that list's count is logged and the
	/// hit is dropped.
	/// </summary>
	public void AddStrikedSkillByPos(int Pos, dwMenuStartSkillCarItem.SkillItem stSkillItem, bool IsStrikeMyTeam)
	{
		if(IsStrikeMyTeam)
		{
			if(Pos < ListMyCarItem.Count)
			{
				ListMyCarItem[Pos].AddStrikedSkill(stSkillItem);
			}
			else
			{
				Logger.ErrorLog("Can not strike skill(" + stSkillItem.SkillID.ToString() + ") to My Team In Pos " + Pos.ToString());
			}
		}
		else
		{
			if(Pos < ListEnemyCarItem.Count)
			{
				ListEnemyCarItem[Pos].AddStrikedSkill(stSkillItem);
			}
			else
			{
				Logger.ErrorLog("Can not strike skill(" + stSkillItem.SkillID.ToString() + ") to Enemy Team In Pos " + Pos.ToString());
			}
		}
	}

	public void ShowTutorialArrow(bool bShow)
	{
		if(bShow)
		{
			// The help arrow is attached only when the LeftMenu/Animation child exists.
			Transform trLeftMenuAnimationNode = transform.Find("LeftMenu/Animation");
			if(trLeftMenuAnimationNode)
			{
				ssUtil.HelpTips.CreateHelpArrow(trLeftMenuAnimationNode, 305f, 130f, 0f);
			}
		}
		else
		{
			ssUtil.HelpTips.HideHelpArrow();
		}
	}
}
