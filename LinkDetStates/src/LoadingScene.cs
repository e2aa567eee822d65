/*
 * Runs the loading screen shown between scenes. Awake frees out-of-game data, picks the graphics
 * mode from ssSceneLoader.SceneTypeToLoad, tints the screen textures with the fade-out color,
 * fills the tip and record panels, and then starts LoadLevel. LoadLevel unloads unused assets and
 * may show a first-visit comic, waiting on m_IsShowComicOver. It then loads the target scene
 * additively, runs ssSceneLoader's optional custom callback, waits two frames, and either fades
 * the screen with tweens or finishes at once. Both routes end in OnComplete, which destroys this
 * object and tells ssSceneLoader the load is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour
{
	/// <summary>
	/// Tip keys are a prefix plus an index: Tip_ keys serve ordinary scenes and Tip_Drift_ keys
	/// serve the drift world.
	/// </summary>
	private const string KEYPREFIX = "Tip_";
	private const string KEYPREFIX_DRIFT = "Tip_Drift_";
	
	string[] loadingStr;
	/// <summary>
	/// Number of dot strings built by setLoopStr, and the point where curLoopNum wraps in Update.
	/// </summary>
	int strLoopNum = 7;
	float lastTime;
	int curLoopNum = 0;

	/// <summary>
	/// Each entry adds one dot to the entry before it, so with strLoopNum 7 index i holds i+1 dots,
	/// from one dot up to seven.
	/// </summary>
	void setLoopStr()
	{
		loadingStr = new string[strLoopNum];
		for(int i=0;i<strLoopNum;i++)
		{
			if(i==0)
				loadingStr[0] = ".";
			else
				loadingStr[i] = loadingStr[i - 1] + ".";
		}
	}

	/// <summary>
	/// LoadLevel polls this every frame while the comic is up, and loading goes on only once it is
	/// true.
	/// </summary>
	public bool m_IsShowComicOver = false;
	private GameObject m_Comic = null;
	private List<Object> AssetsNeeds2BeUnLoaded = new List<Object>();
	private AudioSource m_ComicAudio = null;
    public GameObject m_PersonalRecode;
    public GameObject m_Tips1;
    public GameObject m_ForGroudTex;
    public GameObject m_ButtonTex;
    public GameObject m_BackBlockTex;
    public GameObject m_TopTex;

    public GameObject m_LittleSkill;
    public GameObject m_TipsRootObj;
    public GameObject m_LBRootObj;
    
	void Awake()
	{
		ssLogger.Log("LoadingScene Awake");
		// Out-of-game config and player data are released and a collection is forced, so that
		// memory is reclaimed before the next level loads.
		ssPlayerProfile.Instance.ReleaseOutGameConfig();
		ssPlayerInfo.Instance.ReleaseOutGameData ();

		System.GC.Collect ();
		
		setLoopStr();
		
		lastTime = Time.time;

		ssSceneLoader.RemoveCurtain();
		// Game-type scenes (game, tutorial, DF game, station, relay, item race, theme track and
		// drift world) switch graphics into game mode; every other scene type switches out of it.
		if( ssSceneLoader.SceneTypeToLoad == ESceneType.ST_Game
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_Tutorial
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_DFGame
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_Station
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_Relay
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_ItemRace
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_ThemeTrack
			|| ssSceneLoader.SceneTypeToLoad == ESceneType.ST_DriftWorld)
		{
			ssGFXQuality.Instance.OnEnterGameMode();
		}
		else
		{
			ssGFXQuality.Instance.OnExitGameMode();
		}

		// The coroutine runs synchronously up to its first yield, so the colors below are still
		// set in this same frame, before the screen is drawn.
		StartCoroutine(LoadLevel());
		m_BackBlockTex.GetComponent<UISlicedSprite>().color = ssSceneLoader.FadeOutColor;
        m_ForGroudTex.GetComponent<UITexture>().color = ssSceneLoader.FadeOutColor;
        m_ButtonTex.GetComponent<UITexture>().color = ssSceneLoader.FadeOutColor;
        m_TopTex.GetComponent<UITexture>().color = ssSceneLoader.FadeOutColor;

        //游戏场景显示tips
        if (ssSceneLoader.bShowTips)
        {
            string key_prefix = KEYPREFIX;
            // The skill hint shows only for ST_Game, while the LB root is shown whatever the scene
            // type.
            NGUITools.SetActive(m_LittleSkill, ssSceneLoader.SceneTypeToLoad == ESceneType.ST_Game);
            NGUITools.SetActive(m_LBRootObj, true);
            if (ssSceneLoader.SceneTypeToLoad != ESceneType.ST_DriftWorld)
            {
                NGUITools.SetActive(m_TipsRootObj, true);
                // In classical perfect mode, the record panel shows the perfect statistics when
                // achievement entry 15 is above zero; otherwise the Record child is hidden.
                if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GM_CLASSICAL_PERFECT)
                {
                    if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stAchievementArray.astInfo[15].dwValue > 0)
                    {
                        m_MaxPerfectInGameLabel.text = Localization.instance.Get("ViewLoading_MaxPerfectInGame");
                        m_MaxPerfectLabel.text = Localization.instance.Get("ViewLoading_MaxPerfect");
                        m_MaxScore.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stAchievementArray.astInfo[15].dwValue.ToString();
                        m_MaxCNum.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.wMaxSingleGameConPerfectComboCount.ToString();
                        m_TotalCNum.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.wMaxSingleGamePerfectComboCount.ToString();
                    }
                    else
                        m_TipsRootObj.transform.Find("Record").gameObject.SetActiveRecursively(false);
                }
                else
                {
                    // In other modes, a zero wMaxSingleGameChaCount hides the Record child;
                    // otherwise the score and combo numbers fill the panel under the combo labels.
                    if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.wMaxSingleGameChaCount == 0)
                        m_TipsRootObj.transform.Find("Record").gameObject.SetActiveRecursively(false);
                    else
                    {
                        m_MaxScore.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScore.ToString();
                        m_MaxCNum.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stAchievementArray.astInfo[1].dwValue.ToString();
                        m_TotalCNum.text = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.wMaxSingleGameChaCount.ToString();

                        m_MaxPerfectInGameLabel.text = Localization.instance.Get("ViewLoading_MaxComboInGame");
                        m_MaxPerfectLabel.text = Localization.instance.Get("ViewLoading_MaxCombo");
                    }
                }
            }
            else
            {
                NGUITools.SetActive(m_TipsRootObj, false);
                key_prefix = KEYPREFIX_DRIFT;
            }
            
            // Random.Range with int bounds excludes the upper bound, so with 5 matching keys the
            // tip is prefix0 to prefix4; with no keys it returns 0 and the key ends in 0.
            TipsCount = Localization.instance.GetPrefixCount(key_prefix);
            TipGo.GetComponent<UILocalize>().key = key_prefix + Random.Range(0, TipsCount);
        }
        else
        {
            NGUITools.SetActive(m_LittleSkill, false);
            NGUITools.SetActive(m_TipsRootObj, false);
            NGUITools.SetActive(m_LBRootObj, true);
            // Without tips the foreground texture is hidden at once; with tips it stays up until
            // LoadLevel deactivates it when the fade starts.
            m_ForGroudTex.SetActiveRecursively(false);
        }
	}
	public GameObject TipGo;
	int TipsCount = 0;

	public UILabel loadingstr;
    public UILabel m_MaxScore;
    public UILabel m_TotalCNum;
    public UILabel m_MaxCNum;
    public UILabel m_BestScoreLabel;
    public UILabel m_MaxPerfectLabel;
    public UILabel m_MaxPerfectInGameLabel;

	void Update()
	{
		// With strLoopNum 7, curLoopNum steps forward every 0.3 seconds and goes 0 to 6 before
		// wrapping.
		if( Time.time > lastTime + 0.3f )
		{
			lastTime = Time.time;
			curLoopNum ++;
			if(curLoopNum >= strLoopNum)//当前要显示的次数超出循环次数了， 设置为0
				curLoopNum = 0;
		}
	}
	
	IEnumerator LoadLevel()
	{
		ssLogger.Log("LoadingScene LoadLevel begin");
		float loadingStartTime = Time.realtimeSinceStartup;

		// The coroutine waits for the unused-asset unload to finish before it loads anything new.
		yield return Resources.UnloadUnusedAssets();

		string comicPath = null;
		string comicKey = string.Empty;
		// Only classical mode on LEVEL_XIAOKUIPAO has a comic; in any other case comicPath stays
		// null and the comic block is skipped.
		if( ssPlayerInfo.m_RaceMode == Protocol.GameMode.GM_CLASSICAL )
		{
			if( ssSceneLoader.SceneToLoad == (int)Global.LevelToLoad.LEVEL_XIAOKUIPAO )
			{
				comicPath = "UI/Fighter/Comic";
				comicKey = "FirstShowComic1";
			}
		}

		if( !string.IsNullOrEmpty(comicPath) && !PlayerPrefs.HasKey(comicKey) )//首次进入关卡
		{
			// The key is written before the comic appears, so the comic is shown once per
			// PlayerPrefs store, even if loading is left while it plays.
			PlayerPrefs.SetInt(comicKey, 1);
			Object comic = Resources.Load(comicPath);
			m_Comic = Instantiate(comic) as GameObject;
			m_ComicAudio = m_Comic.GetComponent<AudioSource>();
			comic = null;
			m_Comic.transform.parent = this.transform;
			m_Comic.transform.localScale = Vector3.one;

			
			ssAudioManager.StopBGM();
			if (ssAudioManager.Instance.EnableSfx && m_ComicAudio != null)
			{
				m_ComicAudio.Play();
			}

			while( false == m_IsShowComicOver )
			{
				yield return null;
			}

			// Unity defers Destroy to the end of the frame, so m_ComicAudio.clip can still be read
			// on the next line. The sprite is also fetched before its root is destroyed, so that
			// its atlas texture can be unloaded.
			Destroy(m_ComicAudio);
			Resources.UnloadAsset(m_ComicAudio.clip);
			m_ComicAudio = null;
			UISprite tex = m_Comic.GetComponentInChildren<UISprite>();

			Destroy(m_Comic);
			Resources.UnloadAsset(tex.atlas.texture);
		}

		ssLogger.Log("LoadingScene begin LoadLevelAdditiveAsync  " + ssSceneLoader.SceneToLoad);
		// The target scene is added without unloading this one, so this loading object stays on
		// screen until OnComplete destroys it.
		yield return Application.LoadLevelAdditiveAsync(ssSceneLoader.SceneToLoad);
		ssLogger.Log("LoadingScene end LoadLevelAdditiveAsync  " + ssSceneLoader.SceneToLoad);

		OnCustomLoading customLoadingCallback = ssSceneLoader.CustomLoadingCallback;
		if (customLoadingCallback != null)
		{
			// Loading waits for the custom callback's nested coroutine to finish.
			yield return StartCoroutine(customLoadingCallback());
		}
		
		Resources.UnloadUnusedAssets();

		int waitFrame = 2;
		while (waitFrame > 0)
		{
			waitFrame--;
			yield return null;
		}

		// A FadeInTime of zero or less skips the tweens and finishes straight away.
		if (ssSceneLoader.FadeInTime > 0.0f)
		{
			//延迟fadeIn
			if (ssSceneLoader.DelayFadeIn > 0.0f)
			{
				// The delay uses real time, so Time.timeScale does not affect it; with DelayFadeIn
				// 0.5, the fade starts on the first frame that comes at least half a second later.
				float fadeStartTime = Time.realtimeSinceStartup;
				while (Time.realtimeSinceStartup - fadeStartTime < ssSceneLoader.DelayFadeIn)
				{
					yield return null;
				}
			}

			float duration = ssSceneLoader.FadeInTime;
			Color clr = ssSceneLoader.FadeInitColor;
			// The background, top and button textures each tween to FadeInitColor over the same
			// duration, and each has OnTweenComplete as its finish handler.
			TweenColor tween = TweenColor.Begin(m_BackBlockTex, duration, clr);
			tween.onFinished = OnTweenComplete;
			TweenColor tween2 = TweenColor.Begin(m_TopTex, duration, clr);
			tween2.onFinished = OnTweenComplete;
			TweenColor tween3 = TweenColor.Begin(m_ButtonTex, duration, clr);
			tween3.onFinished = OnTweenComplete;
			m_ForGroudTex.SetActiveRecursively(false);
            // With tips, the tips, LB and skill roots fade to zero alpha along with the textures;
            // without tips only the LB root fades, since Awake already hid the others.
            if (ssSceneLoader.bShowTips)
            {
                MultiTweenAlpha.Begin(m_TipsRootObj, duration, 0);
                MultiTweenAlpha.Begin(m_LBRootObj, duration, 0);
                MultiTweenAlpha.Begin(m_LittleSkill, duration, 0);
            }
            else
            {
                MultiTweenAlpha.Begin(m_LBRootObj, duration, 0);
            }
		}
		else
		{
			OnComplete();
		}
	}

	private void OnTweenComplete(UITweener tween)
	{
		ssLogger.Log("ssSceneLoader OnTweenComplete");
		OnComplete();
	}

	private void OnComplete()
	{
		ssLogger.Log("ssSceneLoader OnComplete");

		// Destroy takes effect at the end of the frame, so the unloading and the ssSceneLoader
		// notification below still run.
		Destroy(gameObject);
		for( int i = 0, cnt = AssetsNeeds2BeUnLoaded.Count; i < cnt; ++i)
		{
			Resources.UnloadAsset(AssetsNeeds2BeUnLoaded[i]);
		}
		AssetsNeeds2BeUnLoaded.Clear();

		ssSceneLoader.OnLoadingComplete();
		// Low-memory devices get one more pass of unused-asset unloading once loading is complete.
		if( ssUtil.IsLowMemDeivce() )
			Resources.UnloadUnusedAssets();
	}
}
