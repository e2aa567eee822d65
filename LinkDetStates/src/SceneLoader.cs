/*
 * Queues and runs scene transitions. Each Load helper fills a SceneLoadingDesc from the Reset
 * defaults plus per-scene changes and hands it to LoadScene, which stores it and marks a pending
 * load. The static Update must be called repeatedly. Once no network task is running, it either
 * fades in a curtain and loads level 8 when the tween ends, or loads level 8 at once. The stored
 * desc stays readable through the static properties until OnLoadingComplete fires the callback,
 * resets the desc and clears the loading flag, which lets the next LoadScene through.
 */
using System;
using UnityEngine;
using System.Xml.XPath;
using System.IO.IsolatedStorage;

/// scene loading desc
public struct SceneLoadingDesc
{
    /// scene type
    public ESceneType sceneType;
    /// fade init color
    public Color FadeInitColor;
    /// fade out color
    public Color FadeOutColor;
    /// fade out time
    public float FadeOutTime;
    /// fade in time
    public float FadeInTime;
    /// delay fade in
    public float DelayFadeIn;
    /// BG
    public string m_BG;
    /// min time for transition
    public float MinTimeForTransition;
    /// show tips
    public bool bShowTips;
    /// complete callback
    public OnSceneTransitionComplete CompleteCallback;
    /// custom loading callback
    public OnCustomLoading CustomLoadingCallback;
    /// reset loading desc
    public void Reset()
    {
        // Reset gives a game-scene desc: a 0.2 s fade from transparent black to opaque black, no
        // tips, no background and no complete callback; the helpers below start from this.
        sceneType = ESceneType.ST_Game;
        FadeInitColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        FadeOutColor = Color.black;
        FadeOutTime = 0.2f;
        FadeInTime = 0.2f;
        DelayFadeIn = 0.0f;
        MinTimeForTransition = 0.0f;
        bShowTips = false;
        CompleteCallback = null;
        m_BG = string.Empty;
    }
};

public static class ssSceneLoader
{
    /// <summary>
    /// Count of consecutive scene type values the random game-scene pick spans; see SceneToLoad.
    /// </summary>
    private const int GAME_SCENE_NUM = 5;
    /// loading desc
    private static SceneLoadingDesc Desc;
    /// load flag
    private static bool bLoading;
    /// <summary>
    /// Set by LoadScene and cleared by Update once the transition actually starts, while bLoading
    /// stays true until OnLoadingComplete.
    /// </summary>
    private static bool bHasPendingLoad;
    /// curtain game object
    private static GameObject CurtainGO;

    /// load scene
    public static void LoadScene(ref SceneLoadingDesc loadingDesc)
    {
        ssLogger.Log("LoadScene");
        // While a load is in progress, further requests are dropped rather than queued, and the
        // caller gets no signal.
        if (!bLoading)
        {
            bLoading = true;
            bHasPendingLoad = true;
            // The struct is copied here, so later changes to the caller's variable have no effect
            // on the stored desc.
            Desc = loadingDesc;

            WGPlatform.Instance.ClearCallback();
        }
    }

    /// load entry scene
    public static void LoadEntryScene(OnSceneTransitionComplete completeCallback = null, OnCustomLoading customLoadingCallback = null)
    {
        ssLogger.Log("LoadEntryScene");
        SceneLoadingDesc LoadingDesc = new SceneLoadingDesc();
        LoadingDesc.Reset();
        // Entry keeps Reset's 0.2 s fade-out, so a curtain fading to white is still shown.
        LoadingDesc.sceneType = ESceneType.ST_Entry;
        LoadingDesc.FadeOutColor = Color.white;
        LoadingDesc.FadeInTime = 0.0f;
        LoadingDesc.CompleteCallback = completeCallback;
        LoadingDesc.CustomLoadingCallback = customLoadingCallback;
        LoadScene(ref LoadingDesc);
    }

    /// load tutorial scene
    public static void LoadTutorialScene(OnSceneTransitionComplete completeCallback = null, OnCustomLoading customLoadingCallback = null)
    {
        ssPlayerInfo.m_RaceMode = Protocol.GameMode.GM_SZONLINE_INVALID;
        SceneLoadingDesc LoadingDesc = new SceneLoadingDesc();
        LoadingDesc.Reset();
        // Tutorial, normal game and special game loads share this setup: MinTimeForTransition 1,
        // tips shown, the "FrontCover" background, and a curtain going from transparent white to
        // opaque white with a 0.5 s fade-in.
        LoadingDesc.MinTimeForTransition = 1.0f;
        LoadingDesc.sceneType = ESceneType.ST_Tutorial;
        LoadingDesc.bShowTips = true;
        LoadingDesc.CompleteCallback = completeCallback;
        LoadingDesc.CustomLoadingCallback = customLoadingCallback;
        LoadingDesc.m_BG = "FrontCover";
		LoadingDesc.FadeOutColor = new Color(1f, 1f, 1f, 1f);
		LoadingDesc.FadeInitColor = new Color(1f, 1f, 1f, 0.0f);
		LoadingDesc.FadeInTime = 0.5f;
        LoadScene(ref LoadingDesc);
    }

    /// load garage scene
    public static void LoadGarageScene(OnSceneTransitionComplete completeCallback = null, OnCustomLoading customLoadingCallback = null)
    {
        SceneLoadingDesc LoadingDesc = new SceneLoadingDesc();
        LoadingDesc.Reset();
        LoadingDesc.sceneType = ESceneType.ST_Garage;
		LoadingDesc.FadeInTime = 0.0f;
        LoadingDesc.CompleteCallback = completeCallback;
        LoadingDesc.CustomLoadingCallback = customLoadingCallback;
		// With FadeOutTime 0, Update skips the curtain and loads level 8 at once.
		LoadingDesc.FadeOutTime = 0f;
        LoadScene(ref LoadingDesc);
    }

    /// load normal game scene
    public static void LoadGameScene(OnSceneTransitionComplete completeCallback, OnCustomLoading customLoadingCallback = null)
    {
        SceneLoadingDesc LoadingDesc = new SceneLoadingDesc();
        // sceneType stays ST_Game from Reset, which makes SceneToLoad pick a random scene.
        LoadingDesc.Reset();
        LoadingDesc.MinTimeForTransition = 1.0f;
        LoadingDesc.bShowTips = true;
        LoadingDesc.CompleteCallback = completeCallback;
        LoadingDesc.CustomLoadingCallback = customLoadingCallback;
        LoadingDesc.m_BG = "FrontCover";
		LoadingDesc.FadeOutColor = new Color(1f, 1f, 1f, 1f);
		LoadingDesc.FadeInitColor = new Color(1f, 1f, 1f, 0.0f);
		LoadingDesc.FadeInTime = 0.5f;
        LoadScene(ref LoadingDesc);
    }

    /// load special game scene, eg, lab, pur, sta, relay, item
    public static void LoadSpecialGameScene(ESceneType eSceneType, OnSceneTransitionComplete completeCallback, OnCustomLoading customLoadingCallback = null)
    {
        ssLogger.Log("LoadSpecialGameScene");
        SceneLoadingDesc LoadingDesc = new SceneLoadingDesc();
        LoadingDesc.Reset();
        LoadingDesc.sceneType = eSceneType;
        LoadingDesc.MinTimeForTransition = 1.0f;
        LoadingDesc.bShowTips = true;
        LoadingDesc.CompleteCallback = completeCallback;
        LoadingDesc.CustomLoadingCallback = customLoadingCallback;
        LoadingDesc.m_BG = "FrontCover";
		LoadingDesc.FadeOutColor = new Color(1f, 1f, 1f, 1f);
		LoadingDesc.FadeInitColor = new Color(1f, 1f, 1f, 0.0f);
		LoadingDesc.FadeInTime = 0.5f;
        LoadScene(ref LoadingDesc);
    }
    
    /// remove curtain
    public static void RemoveCurtain()
    {
        if (CurtainGO)
        {
            UnityEngine.Object.Destroy(CurtainGO);
            CurtainGO = null;
        }
    }
    
    /// Loading Complete
    public static void OnLoadingComplete()
    {
        ssLogger.Log("ssSceneLoader OnLoadingComplete");
        // Calls made while no load is active do nothing, so the callback fires at most once per
        // accepted LoadScene.
        if (bLoading)
        {
            //fire completed callback
            if (CompleteCallback != null) CompleteCallback();

            //reset desc
            Desc.Reset();

            //clear flag
            ssGame.Instance.OnLoadingComplete();
            // Cleared last, after the callback and ssGame have run, so a LoadScene called from
            // inside the callback is still rejected.
            bLoading = false;
        }
    }
    
    /// Update scene loader
    public static void Update()
    {
        if (bHasPendingLoad)
        {
            ssLogger.Log("Update bHasPendingLoad");
            // The pending load waits, checked again on each later Update, until the profile
            // reports no network task.
            if (!ssPlayerProfile.Instance.HasNetTask)
            {
                // The curtain needs a positive fade-out time and a live UI camera; otherwise the
                // level loads immediately with no fade.
                if (FadeOutTime > 0.0f && ssGame.UICamera != null && ssGame.UICamera.gameObject != null)
                {
                    // show curtain
                    GameObject MyUICameraGO = ssGame.UICamera.gameObject;
                    CurtainGO = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/Curtain")) as GameObject;
                    CurtainGO.transform.parent = MyUICameraGO.transform;
                    CurtainGO.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
                    CurtainGO.transform.localScale = Vector3.one;
                    CurtainGO.GetComponentInChildren<UIStretch>().uiCamera = MyUICameraGO.camera;
                    UISprite mySprite = CurtainGO.GetComponentInChildren<UISprite>();
                    // The colour starts at FadeInitColor, and the tween below moves it to
                    // FadeOutColor over FadeOutTime.
                    mySprite.color = Desc.FadeInitColor;
                    //fade out
                    TweenColor tc = TweenColor.Begin(mySprite.gameObject, FadeOutTime, FadeOutColor);
                    // The scene switch waits until the curtain has fully faded, through
                    // OnTweenComplete and then LoadTransitionScene.
                    tc.onFinished = OnTweenComplete;
                }
                else
                {
                    LoadTransitionScene();
                }
                // Cleared in both branches, so each request starts its curtain or load only once.
                bHasPendingLoad = false;
            }
        }
    }
    
    /// scene that to be load
    public static int SceneToLoad
    {
        get
        {
            // Reading this property changes state: every branch sets ssGame's InGameMode and
            // InDriftGame flags, and for ST_Game each read draws a new random scene and stores it
            // in GameDataStaticMgr.bSceneID.
            if (Desc.sceneType == ESceneType.ST_Game)
            {
                ssGame.Instance.InGameMode = true;
                ssGame.Instance.InDriftGame = false;
                int iMap = 0;
                // On quality levels above medium, the random pick is offset by 8.
                if (ssGFXQuality.Instance.CurrentLevel > ssGFXQuality.EQualityLevel.QL_Medium)
                {
                    iMap = 8;
                }

                // Random.Range with ints excludes its upper bound, so with base b = (int)ST_Game
                // the result runs from b to b+4, or from b+8 to b+12 with the offset, cast to a
                // byte.
                GameDataStaticMgr.bSceneID = (byte)(UnityEngine.Random.Range((int)(Desc.sceneType), (int)(Desc.sceneType)+GAME_SCENE_NUM) + iMap);
                return GameDataStaticMgr.bSceneID;
            }
            else if (Desc.sceneType == ESceneType.ST_DFGame ||
                     Desc.sceneType == ESceneType.ST_Station ||
                     Desc.sceneType == ESceneType.ST_Relay ||
                     Desc.sceneType == ESceneType.ST_ItemRace)
            {
                ssGame.Instance.InGameMode = true;
                ssGame.Instance.InDriftGame = false;
                return (int)Desc.sceneType;
            }
            else if (Desc.sceneType == ESceneType.ST_DriftWorld)
            {
                ssGame.Instance.InGameMode = true;
                ssGame.Instance.InDriftGame = true;
                // Drift world uses the map id from the current drift level config when one is set,
                // and otherwise the scene type value.
                if (dwNetWorkManager.m_DriftModeLevelCfg != null)
                {
                    return (int)(dwNetWorkManager.m_DriftModeLevelCfg.dwMapID);
                }
				else
				{
                    return (int)Desc.sceneType;
				}
            }
            else if (Desc.sceneType == ESceneType.ST_Tutorial)
            {
                // Tutorial sets the flags and falls through to return its own scene type value.
                ssGame.Instance.InGameMode = true;
                ssGame.Instance.InDriftGame = false;
            }
            else if (Desc.sceneType == ESceneType.ST_ThemeTrack)
            {
                ssGame.Instance.InGameMode = true;
                ssGame.Instance.InDriftGame = false;
                return (int)Desc.sceneType;
            }
            else
            {
                // Any other scene type, such as entry or garage, turns game mode off.
                ssGame.Instance.InGameMode = false;
                ssGame.Instance.InDriftGame = false;
            }

            return (int)Desc.sceneType;
        }
    }
    
    /// scene type that to be load
    public static ESceneType SceneTypeToLoad
    {
        get { return Desc.sceneType; }
    }
    
    /// fade init color
    public static Color FadeInitColor
    {
        get { return Desc.FadeInitColor; }
    }
    
    /// fade out color
    public static Color FadeOutColor
    {
        get { return Desc.FadeOutColor; }
    }
    
    /// fade out time
    public static float FadeOutTime
    {
        get { return Desc.FadeOutTime; }
    }

    /// fade in time
    public static float FadeInTime
    {
        get { return Desc.FadeInTime; }
    }

    /// delay fade in time
    public static float DelayFadeIn
    {
        get { return Desc.DelayFadeIn; }
    }

    /// min time for transition
    public static float MinTimeForTransition
    {
        get { return Desc.MinTimeForTransition; }
    }

    /// BG
    public static string BG
    {
        get { return Desc.m_BG; }
    }

    /// complete callback
    private static OnSceneTransitionComplete CompleteCallback
    {
        get { return Desc.CompleteCallback; }
    }

    /// show tips
    public static bool bShowTips
    {
        get { return Desc.bShowTips; }
    }

    /// current loading state
    public static bool IsLoading
    {
        get { return bLoading; }
    }

    /// custom loading call back
    public static OnCustomLoading CustomLoadingCallback
    {
        get { return Desc.CustomLoadingCallback; }
    }

    /// on play tween complete
    private static void OnTweenComplete(UITweener tween)
    {
        // Does not check which tween finished; any completion starts the load.
        LoadTransitionScene();
    }

    /// call level 8
    private static void LoadTransitionScene()
    {
        ssLogger.Log("LoadTransitionScene begin");

		// When loading level 8, forcibly destroy the loading and curtain.
		MenuLoading.ForceDeleteObject ();

        // Every accepted request ends with this same level index, whatever its sceneType; the
        // stored desc carries the actual target.
        Application.LoadLevel(8);

        ssLogger.Log("LoadTransitionScene end");
    }
}
