/*
 * Handles a timed "change power" level-up for the car selected in the garage.
 * VehicleChangePowerCfgCopyer copies a server config response, field by field, into the static
 * cache ms_vChangePowerCfg. The entry button requests that config when it is not yet cached and
 * remembers to open the menu once the response arrives. RebuildWidget reads the car's current
 * level entry and shows the complete panel at max level. Below max, it derives the state from the
 * start time and elapsed progress, and a finished level-up bumps the level locally, then replays
 * an effect that rebuilds again. While a level-up runs, Update rebuilds once per second.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class VehicleChangePowerCfgCopyer
{
    public static void CopyCfg4(ref Protocol.VehicleOnePowerLvl to, ref Protocol.VehicleOnePowerLvl from)
    {
        to.dwNeedTime = from.dwNeedTime;
        to.dwSlowPaidGold = from.dwSlowPaidGold;
        to.dwSlowPaidTrophy = from.dwSlowPaidTrophy;
        to.dwFastPaidGold = from.dwFastPaidGold;
        to.dwFastPaidTrophy = from.dwFastPaidTrophy;
    }

    public static void CopyCfg3(ref Protocol.DataVersion to, ref Protocol.DataVersion from)
    {
        to.dwMajor = from.dwMajor;
        to.dwMinor = from.dwMinor;
    }

    public static void CopyCfg2(ref Protocol.VehicleChangePowerArray to, ref Protocol.VehicleChangePowerArray from)
    {
        to.dwVersion = from.dwVersion;
        CopyCfg3(ref to.stClientVersion, ref from.stClientVersion);
        to.wPowerLvlNum = from.wPowerLvlNum;
        // Only the first wPowerLvlNum entries are copied, into the existing destination array,
        // which must already hold at least that many slots.
        for (int i = 0; i < from.wPowerLvlNum; i++)
        {
            CopyCfg4(ref to.astVehiclePowerLvlCfg[i], ref from.astVehiclePowerLvlCfg[i]);
        }
    }


    /// <summary>
    /// Copies into the existing destination object, so references to the cached config stay valid
    /// across updates.
    /// </summary>
    public static void CopyCfg(ref Protocol.CSResGetVehicleChangePowerCfgPara to, ref Protocol.CSResGetVehicleChangePowerCfgPara from)
    {
        to.bNeedUpdate = from.bNeedUpdate;
        CopyCfg2(ref to.stVehicleChangePowerArray, ref from.stVehicleChangePowerArray);
    }

}



public class MenuVChangePower : MenuComponent<MenuVChangePower>
{
    /// <summary>
    /// Only SetProcingPanelState changes this flag, and it stays true only in the EPS_LvUping
    /// state; Update polls it.
    /// </summary>
    public static bool ms_bAutoRefresh = false;
    /// <summary>
    /// Records what OnResponseGetVehicleChangePowerCfg should do after a config request; it resets
    /// to EPP_DoNothing after every response.
    /// </summary>
    private static ePostDo_PullCfg m_ePostDo_PullCfg;
    public enum eProcingState
    {
        EPS_NoLvUp,
        EPS_LvUping,
        EPS_LvUpEffing,
    };

    public enum ePostDo_PullCfg
    {
        EPP_DoNothing,
        EPP_ShowMenu,
    }

    //---------------


    public static Protocol.CSResGetVehicleChangePowerCfgPara ms_vChangePowerCfg = null;

    public eProcingState m_eProcingState;


    public UILabel m_labLvs;    
    public UILabel m_labLv2;

    public UILabel m_labTimes;

    public UILabel m_labStartBtnStr;
    public UILabel m_labQuickBtnStr;
    public GameObject m_objStartBtn;

    //-----procing
    public UILabel m_title_Procing;
    public UILabel m_title_Complete;

    public UIFilledSprite m_ProgressTime;

    public GameObject m_ProcingPanel;
    public GameObject m_CompletePanel;
    public UILabel m_labCost;
    public GameObject m_GoldIcon;
    public GameObject m_TrophyIcon;

    public UISprite m_carPicProcing;
    public UISprite m_carPicComplete;


    public GameObject m_objProgEff;
    public GameObject m_effMax; // = 2 MaxTime
    public GameObject m_effStop; // = 0  NoLv
    public GameObject m_effEngining; // = 1 Upping;

    public UISprite m_targetCarLevelIcon;
    public UISprite m_ChargeRaceCarIcon;

    /// <summary>
    /// Starting at -1 makes the first auto-refresh tick fire immediately once the game clock passes
    /// zero.
    /// </summary>
    private float m_fLastUpdateTime = -1f;
    //------------------------ Action
    public static void OnEntryBtnClick()
    {
        if (null == ms_vChangePowerCfg)
        {
            // The menu opens later, from the response handler, because it needs the config before
            // it can build.
            ssPlayerInfo.Instance.RequestGetVehicleChangePowerCfg();
            m_ePostDo_PullCfg = ePostDo_PullCfg.EPP_ShowMenu;
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.VCHANGE_POWER);
        }
    }

    public static void OnResponseGetVehicleChangePowerCfg(Protocol.CSResGetVehicleChangePowerCfgPara para)
    {
        if (null == ms_vChangePowerCfg)
        {
            ms_vChangePowerCfg = new Protocol.CSResGetVehicleChangePowerCfgPara();
        }
        // Without bNeedUpdate the incoming data is ignored and the cache keeps its previous
        // contents, which are empty on the first response.
        if (para.bNeedUpdate > 0)
        {
            VehicleChangePowerCfgCopyer.CopyCfg(ref ms_vChangePowerCfg, ref para);
        }
        if(m_ePostDo_PullCfg == ePostDo_PullCfg.EPP_ShowMenu)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.VCHANGE_POWER);
        }
        else 
        {
            // A response that was not requested from the entry button only refreshes the menu if
            // it is already open.
            MenuComponent<MenuVChangePower>.Refresh();
        }
        m_ePostDo_PullCfg = ePostDo_PullCfg.EPP_DoNothing;
    }
    



    private Protocol.VehicleOnePowerLvl GetVehicleOnePowerLvl(byte bPowerLvl)
    {
        if (null == ms_vChangePowerCfg)
        {
            return null;
        }

        // Valid levels run from 0 to wPowerLvlNum-1. With 5 levels, level 5 fails because 4 < 5,
        // and with 0 levels every level fails because -1 < any byte.
        if (ms_vChangePowerCfg.stVehicleChangePowerArray.wPowerLvlNum - 1 < bPowerLvl)
        {
            return null;
        }
        return ms_vChangePowerCfg.stVehicleChangePowerArray.astVehiclePowerLvlCfg[bPowerLvl];
    }

    private UInt32 GetCurSelCarID()
    {
        return Garage.Instance.m_TotalCarsList[Garage.Instance.m_CurrentIndex];
    }

    private void SetCost(uint gold, uint trophy)
    {
        // Gold takes precedence over trophies when both are set. When both are zero, the cost
        // label and both icons are hidden.
        if (gold > 0)
        {
            m_labCost.text = gold.ToString();
            m_GoldIcon.SetActiveRecursively(true);
            m_TrophyIcon.SetActiveRecursively(false);
        }
        else if (trophy > 0)
        {
            m_labCost.text = trophy.ToString();
            m_GoldIcon.SetActiveRecursively(false);
            m_TrophyIcon.SetActiveRecursively(true);
        }
        else
        {
            m_labCost.gameObject.SetActiveRecursively(false);
            m_GoldIcon.SetActiveRecursively(false);
            m_TrophyIcon.SetActiveRecursively(false);
        }
    }

    public void SetProcingPanelState(eProcingState procingState)
    {
        // Auto-refresh is cleared on every call and set again only for an in-progress level-up.
        ms_bAutoRefresh = false;

        m_eProcingState = procingState;

        if (procingState == eProcingState.EPS_LvUping)
        {
            ms_bAutoRefresh = true;
        }
    }

    public override void RebuildWidget()
    {
        uint dwCurrentSelCarID = GetCurSelCarID();
        ssVehicleInfo carInfo = ssVehicleData.m_VehicleList[dwCurrentSelCarID];
        Protocol.VehicleOnePowerLvl forWhichCarLvlCfg = GetVehicleOnePowerLvl(carInfo.bPowerLvl);
        int iMaxPowerLv = GetMaxChangePowerLv(dwCurrentSelCarID);

        if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VEHICLE_SPEEDUP)
        {
            m_targetCarLevelIcon.spriteName = "Class3";
            m_ChargeRaceCarIcon.spriteName = "Class3";
        }
        else if (Garage.Instance.GetVehicleType(Garage.Instance.m_CurrentSelectedCarID) == Protocol.VEHICLE_TYPE.VEHICLE_COMPETE)
        {
            m_targetCarLevelIcon.spriteName = "ClassR3";
            m_ChargeRaceCarIcon.spriteName = "ClassR3";
        }

        // A missing vehicle parameter makes the max level 0, so any car then counts as maxed.
        bool bLvMax = (carInfo.bPowerLvl >= iMaxPowerLv);

        if (bLvMax)
        {
            RefreshCompletePanel();
        }
        else
        {
            SetProcingPanelState(eProcingState.EPS_NoLvUp);
            if (carInfo.dwPowerStartTime == 0)
            {
                SetProcingPanelState(eProcingState.EPS_NoLvUp);
            }
            else
            {
                // Example: started at 1000, server time 1300 and a need of 600 give 0.5, which is
                // still EPS_LvUping; at time 1600 or later, progress reaches 1 and the state
                // becomes EPS_LvUpEffing.
                float prog = CalcProgress(carInfo.dwPowerStartTime, forWhichCarLvlCfg.dwNeedTime);
                if (prog < 1)
                {
                    SetProcingPanelState(eProcingState.EPS_LvUping);
                }
                else
                {
                    SetProcingPanelState(eProcingState.EPS_LvUpEffing);
                }
            }

            RefreshProcingPanel();

            if (m_eProcingState == eProcingState.EPS_LvUpEffing)
            {
                // The level is raised only in the local car info here. Clearing the start time
                // makes the coroutine's rebuild show the next level, or the complete panel at max.
                carInfo.bPowerLvl += 1;
                carInfo.dwPowerStartTime = 0;
                PlayEffAndRebuild();
            }
        }
    }

    public void PlayEffAndRebuild()
    {
        StartCoroutine(XCProc());
    }

    IEnumerator XCProc()
    {
        // Tweens the bar to full over 0.4 s, waits 0.6 s, shows the max effect, then waits 0.3 s
        // before rebuilding for the new level.
        TweenFillAmount.Begin(m_ProgressTime.gameObject, 0.4f, 1f);
        yield return new WaitForSeconds(0.6f);
        m_effMax.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        RebuildWidget();
    }

    //------------------------ juest tools 

    private int GetMaxChangePowerLv(UInt32 carId)
    {
        SSRes.VehicleParam param = ssPlayerProfile.Instance.GetVehicleParam(carId);
        if (null != param)
        {
            return param.bChangePowerLvl;
        }

        return 0;
    }

    /// <summary>
    /// Returns 0 when the level-up has not started. The result is not clamped, so it can exceed 1
    /// once the time needed has passed.
    /// </summary>
    private float CalcProgress(UInt32 dwPowerStartTime, UInt32 dwNeedTime)
    {
        int iCurTime = ssUtil.GetCurrentServerTime();
        if (dwPowerStartTime == 0)
        {
            return 0f;
        }

        return (iCurTime - dwPowerStartTime) / (dwNeedTime * 1.0f);
    }

    public void RefreshCompletePanel()
    {
        uint dwCurrentSelCarID = GetCurSelCarID();

        // Sprite names are the car ID plus one, so car 4 uses sprite "5".
        string sCarID = (dwCurrentSelCarID + 1).ToString();
        m_title_Procing.gameObject.SetActiveRecursively(false);
        m_title_Complete.gameObject.SetActiveRecursively(true);

        m_ProcingPanel.SetActiveRecursively(false);
        m_CompletePanel.SetActiveRecursively(true);

        m_carPicComplete.spriteName = sCarID;
    }

    public void RefreshProcingPanel()
    {
        uint dwCurrentSelCarID = GetCurSelCarID();
       

        ssVehicleInfo carInfo = ssVehicleData.m_VehicleList[dwCurrentSelCarID];
        Protocol.VehicleOnePowerLvl forWhichCarLvlCfg = GetVehicleOnePowerLvl(carInfo.bPowerLvl);
       
       
        string sCarID = (dwCurrentSelCarID + 1).ToString();
        m_title_Procing.gameObject.SetActiveRecursively(true);
        m_title_Complete.gameObject.SetActiveRecursively(false);

        m_ProcingPanel.SetActiveRecursively(true);
        m_CompletePanel.SetActiveRecursively(false);

        m_carPicProcing.spriteName = sCarID;

        int iMaxPowerLv = GetMaxChangePowerLv(dwCurrentSelCarID);
        m_labLvs.text = Localization.instance.Get("MenuVChangePower_LvStr");
        // Shows the level as a share of the max, e.g. level 3 of 5 gives "60".
        m_labLv2.text = string.Format(Localization.instance.Get("VChangePower_Lv2"),
            ((float)(carInfo.bPowerLvl) / ((float)iMaxPowerLv) * 100f).ToString("F0"));

        int iCurTime = ssUtil.GetCurrentServerTime();
        float prog = CalcProgress(carInfo.dwPowerStartTime, forWhichCarLvlCfg.dwNeedTime);
       

        m_effMax.SetActiveRecursively(false);
        switch (m_eProcingState)
        {
            // Idle state: the start label shows, and the button carries the slow-mode cost.
            case eProcingState.EPS_NoLvUp:
                m_effStop.SetActiveRecursively(true);
                m_effEngining.SetActiveRecursively(false);
                m_labTimes.text = Localization.instance.Get("VChangePower_NotifyStart");
                m_ProgressTime.fillAmount = prog;
                m_objStartBtn.SetActiveRecursively(true);
                m_labStartBtnStr.gameObject.SetActiveRecursively(true);
                m_labQuickBtnStr.gameObject.SetActiveRecursively(false);

                m_objProgEff.SetActiveRecursively(false);

                SetCost(forWhichCarLvlCfg.dwSlowPaidGold, forWhichCarLvlCfg.dwSlowPaidTrophy);
                break;
            case eProcingState.EPS_LvUping:
                m_effStop.SetActiveRecursively(false);
                m_effEngining.SetActiveRecursively(true);

                // Remaining seconds are clamped at zero, e.g. a need of 600 with 450 elapsed
                // leaves 150.
                int normalLeft = (int)(forWhichCarLvlCfg.dwNeedTime - (iCurTime - carInfo.dwPowerStartTime));
                if (normalLeft < 0) normalLeft = 0;

                m_labTimes.text = string.Format(Localization.instance.Get("VChangePower_Times"), ssUtil.GetExpireString((uint)normalLeft));
                m_ProgressTime.fillAmount = prog;

                m_objStartBtn.SetActiveRecursively(true);
                m_labStartBtnStr.gameObject.SetActiveRecursively(false);
                // While running, the same button becomes the quick-finish action priced at the
                // fast cost.
                m_labQuickBtnStr.gameObject.SetActiveRecursively(true);

                m_objProgEff.SetActiveRecursively(true);

                SetCost(forWhichCarLvlCfg.dwFastPaidGold, forWhichCarLvlCfg.dwFastPaidTrophy);
                break;

            case eProcingState.EPS_LvUpEffing:
                m_effStop.SetActiveRecursively(false);
                m_effEngining.SetActiveRecursively(true);

                int effLeft = (int)(forWhichCarLvlCfg.dwNeedTime - (iCurTime - carInfo.dwPowerStartTime));
                if (effLeft < 0) effLeft = 0;
                
                m_labTimes.text = string.Format(Localization.instance.Get("VChangePower_Times"), ssUtil.GetExpireString((uint)effLeft));

                m_ProgressTime.fillAmount = prog;

                // The button is hidden while the completion effect plays.
                m_objStartBtn.SetActiveRecursively(false);                
                
                m_objProgEff.SetActiveRecursively(false);
               
                break;

                
        }
    }

    //-------------------
    void OnStartClick()
    {
        uint dwCurrentSelCarID = GetCurSelCarID();
        ssVehicleInfo carInfo = ssVehicleData.m_VehicleList[dwCurrentSelCarID];
        Protocol.VehicleOnePowerLvl forWhichCarLvlCfg = GetVehicleOnePowerLvl(carInfo.bPowerLvl);

        // An unstarted level-up sends mode 1 with the slow cost. A running one sends mode 2 with
        // the fast cost to finish early. Nothing is sent if the player cannot afford it.
        if (carInfo.dwPowerStartTime == 0)
        {
            bool bEnough = ssUtil.IsMoneyOK(forWhichCarLvlCfg.dwSlowPaidGold, forWhichCarLvlCfg.dwSlowPaidTrophy);
            if (bEnough)
            {
                ssPlayerInfo.Instance.RequestChangePower(dwCurrentSelCarID, 1,
                    forWhichCarLvlCfg.dwSlowPaidGold, forWhichCarLvlCfg.dwSlowPaidTrophy);
            }
        }
        else
        {
            bool bEnough = ssUtil.IsMoneyOK(forWhichCarLvlCfg.dwFastPaidGold, forWhichCarLvlCfg.dwFastPaidTrophy);
            if (bEnough)
            {
                ssPlayerInfo.Instance.RequestChangePower(dwCurrentSelCarID, 2,
                    forWhichCarLvlCfg.dwFastPaidGold, forWhichCarLvlCfg.dwFastPaidTrophy);
            }
        }
    }

    void OnUpgrade()
    {
        uint dwCurrentSelCarID = GetCurSelCarID();
        bool bShowmsg = false;
        // Pays with gold; the message flag returned by reference is not used.
        ssVehicleData.RequestUpgradeVehicleReal(ref bShowmsg, dwCurrentSelCarID, Protocol.ENMPAYTYPE.ENM_PAYTYPE_GOLD);
    }

    public void OkUpdate()
    {
        // m_ePostDo_PullCfg is not set here, so the response only refreshes the menu unless an
        // entry click is still pending.
        ssPlayerInfo.Instance.RequestGetVehicleChangePowerCfg();
    }

    void Update()
    {
        if (ms_bAutoRefresh && gameObject.active)
        {
            // Throttles the rebuild to at most once per second of game time while the menu object
            // is active.
            if (Time.time - m_fLastUpdateTime > 1.0f)
            {
                m_fLastUpdateTime = Time.time;
                RebuildWidget();
            }
        }
    }

}
