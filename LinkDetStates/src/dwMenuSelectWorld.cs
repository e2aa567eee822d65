/*
 * World-selection screen choosing between the classic and drift modes. Awake restores the last
 * saved choice for this player ID from PlayerPrefs. RebuildWidget either shows the selection art
 * or, when a client tag closes the drift world, jumps straight into the classic world once. The
 * go-to handlers record the world in ssPlayerInfo.playWorld, save the preference and request
 * player info, and isSelect blocks a second entry until the next rebuild.
 */
using UnityEngine;

public class dwMenuSelectWorld : MenuComponent<dwMenuSelectWorld>
{
    public GameObject FG;
    public GameObject UITexture;

    private bool isSelect = false;

    private PlayWorld  playWorld = PlayWorld.DriftWorld;

    /// <summary>
    /// Limits the automatic jump into the classic world to the first rebuild of this component.
    /// </summary>
    private bool isFirstCome = true;

	void Awake()
	{
		playWorld = GetPlayWorldValue();
	}

    public override void RebuildWidget()
    {
        // Each rebuild re-enables the go-to handlers.
        isSelect = false;

        if (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENM_CLIENTTAGTYPE_DRIFTWORLD))
        {
            if (isFirstCome)
            {
                isFirstCome = false;

                if (FG)
                {
                    FG.SetActiveRecursively(false);
                }
                if (UITexture)
                {
                    UITexture.SetActiveRecursively(false);
                }

                // With the drift world closed, the art is hidden and the classic world is entered
                // without user input.
                OnGotoClassicalWorld();
            }
        }
        else
        {
            if (FG)
            {
                FG.SetActiveRecursively(true);
            }
            if (UITexture)
            {
                UITexture.SetActiveRecursively(true);
            }
        }

    }

    #region InGame

    void OnSelectClassicalWorld()
    {
        playWorld = PlayWorld.ClassicalWorld;

        RebuildWidget();
    }

    void OnSelectDriftWorld()
    {
        playWorld = PlayWorld.DriftWorld;

        RebuildWidget();
    }

    void OnGotoClassicalWorld()
    {
        if (!isSelect)
        {
            isSelect = true;

            ssPlayerInfo.playWorld = PlayWorld.ClassicalWorld;

            // In tutorial mode the tutorial is started instead, and the world preference is not
            // saved.
            if (ssGame.bTutorial || ssGame.ForceEnterTutorial)
            {
                // 强制进入教程
                ssGame.ForceEnterTutorial = false;
                // 表明是从经典弯道过来的，需要做特殊处理
                ssGame.ms_iTutorialFrom = 1;
                ssPlayerInfo.Instance.RequestStartTutorial();
            }
            else
            {
                // Saves the playWorld field, which only Awake and the two OnSelect handlers set,
                // not the value just assigned to ssPlayerInfo.playWorld.
                SetPlayWorldValue();
                ssPlayerInfo.Instance.RequestGetPlayerInfo();
            }
        }
    }

    void OnGotoDriftWorld()
    {
        if (!isSelect)
        {
            isSelect = true;

            ssPlayerInfo.playWorld = PlayWorld.DriftWorld;

            SetPlayWorldValue();
            ssPlayerInfo.Instance.RequestGetPlayerInfo();
        }
    }

    void SetValueAfter4Pictures()
    {
        // Same steps as OnGotoDriftWorld, but without the isSelect check.
        ssPlayerInfo.playWorld = PlayWorld.DriftWorld;

        SetPlayWorldValue();
        ssPlayerInfo.Instance.RequestGetPlayerInfo();
    }


    void SetPlayWorldValue()
    {
        // The key includes the player ID, so each account on the device keeps its own choice.
        string strtrPlayWorld = "TTPlayWorld" + ssPlayerInfo.ID.ToString();
        // The enum is stored as its int value and cast back in GetPlayWorldValue.
        PlayerPrefs.SetInt(strtrPlayWorld, (int)playWorld);
    }

    PlayWorld GetPlayWorldValue()
    {
        string strtrPlayWorld = "TTPlayWorld" + ssPlayerInfo.ID.ToString();

        if(PlayerPrefs.HasKey(strtrPlayWorld))
        {
            return (PlayWorld)PlayerPrefs.GetInt(strtrPlayWorld);
        }

        // With no saved value, the drift world is the default.
        return PlayWorld.DriftWorld;
    }

    #endregion

}
