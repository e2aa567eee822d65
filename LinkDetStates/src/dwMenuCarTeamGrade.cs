/*
 * Shows a popup comparing team grade stats before and after a drift level-up, built from a
 * level-up notification. Create destroys any earlier popup, loads the prefab under the UI camera,
 * stores the notification and calls ShowGrade, then clears the shared pending level-up data.
 * ShowGrade finds the old and new level rows in dwCarTeamGradeData.m_DriftExp and fills the before
 * and after label pairs. It then writes the new physical points and maximum into ssPlayerInfo and
 * refreshes the top navigation bar if one exists.
 */
using System;
using UnityEngine;
using Protocol;
using SSRes;

// 界面：车队评级
public class dwMenuCarTeamGrade : MonoBehaviour
{
    public GameObject m_TeamGrade;          // 车队评级

    public GameObject m_CurFule;            // 车队体力
    public GameObject m_MaxFule;            // 最大体力值
    public GameObject m_MaxGrade;           // 最大车库等级
    public GameObject m_NewFunction;       // 新功能开放
    public UILabel m_LabelTeamGradePre;     // 车队评级       升前
    public UILabel m_LabelTeamGradeNext;    // 车队评级      升后
    public UILabel m_LabelCurFulePre;       // 车队体力       升前
    public UILabel m_LabelCurFuleNext;      // 车队体力       升后
    public UILabel m_LabelMaxFulePre;       // 最大体力值      升前
    public UILabel m_LabelMaxFuleNext;      // 最大体力值      升后
    public UILabel m_LabelMaxGradePre;      // 最大车库等级     升前
    public UILabel m_LabelMaxGradeNext;     // 最大车库等级     升后
    public UILabel m_LabelNewFunction;      // 新功能开放        

    private Protocol.CSNtyDriftLevelUpPara m_para;


    /// <summary>
    /// Holds the popup made by the last Create; ReleaseObject destroys it at the start of the next
    /// Create, and instantiation only happens while it is null.
    /// </summary>
    private static dwMenuCarTeamGrade m_instance = null;
    public static void Create(Protocol.CSNtyDriftLevelUpPara para)
    {
        ReleaseObject();

        // Without a UI camera there is nothing to attach the popup to, so Create returns early and
        // leaves the pending level-up data untouched.
        Camera cam = ssGame.UICamera;
        if (null == cam)
            return;
        GameObject camroot = cam.gameObject;
        if (null != camroot && null == m_instance)
        {
            GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuCarTeamGrade")) as GameObject;
            // Parents the popup under the UI camera with identity rotation and unit scale so it
            // lives in the UI camera's space.
            go.transform.parent = camroot.transform;
            go.transform.localPosition = new Vector3(0, 0, -80);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            if (go != null)
            {
                m_instance = go.GetComponent<dwMenuCarTeamGrade>();
                // The parameters must be set before ShowGrade, which reads everything it shows
                // from m_para.
                m_instance.m_para = para;
                m_instance.ShowGrade();
            }
            else
            {
                ssLogger.Log("GemAdvanceGetTips::Create -- Load resource failed!");
                return;
            }
        }

        // Clears the shared pending level-up parameters once the popup has been handled; this runs
        // whenever a UI camera exists and the load branch did not return.
        dwCarTeamGradeData.m_driftLevelUpPara = null;
    }

    void ShowGrade()
    {
        // Nothing is filled in when there is no notification or the level table is not loaded; the
        // labels then keep their prefab text.
        if (null != m_para && null != dwCarTeamGradeData.m_DriftExp)
        {       
           
            int nTotalPhysics = 0;

            int nPreLevel = m_para.wPreLevel;
            int nCurLevel = m_para.wLevel;
           
            if (m_LabelTeamGradePre)
                m_LabelTeamGradePre.text = nPreLevel.ToString();
            if (m_LabelTeamGradeNext)
                m_LabelTeamGradeNext.text = nCurLevel.ToString();


            SSRes.DriftExp curLvExp = null;  
            SSRes.DriftExp nextLvExp = null;
            // One pass does two jobs. It sums the physical points granted by list indices above
            // the old level, up to and including the new one, and it finds the rows whose iLevel
            // matches each level. For example, wPreLevel 3 and wLevel 5 add the upgrade points at
            // indices 4 and 5. The sum goes by list index, so it assumes row i describes level i.
            for (int i = 0; i < dwCarTeamGradeData.m_DriftExp.Count; i++)
            {
                if (nPreLevel < i && i <= nCurLevel)
                {
                    nTotalPhysics += (int)dwCarTeamGradeData.m_DriftExp[i].dwUpgradePhysicalPoint;
                }
                if (nPreLevel == dwCarTeamGradeData.m_DriftExp[i].iLevel)
                {
                    curLvExp = dwCarTeamGradeData.m_DriftExp[i];
                }
                if (nCurLevel == dwCarTeamGradeData.m_DriftExp[i].iLevel)
                {
                    nextLvExp = dwCarTeamGradeData.m_DriftExp[i];
                }
            }

            // Both rows are required; if either level is missing from the table, no stat label and
            // no player value is updated.
            if (null != curLvExp && null != nextLvExp)
            {
                
                if (m_LabelCurFulePre)
                {
                    // The before value is rebuilt by subtracting the level-up grants from the
                    // current points, floored at zero. With 50 current and 30 granted it shows 20;
                    // with 20 current and 30 granted it shows 0.
                    if (m_para.dwCurPhysicalPoint > nTotalPhysics)
                        m_LabelCurFulePre.text = (m_para.dwCurPhysicalPoint - nTotalPhysics).ToString();
                    else
                        m_LabelCurFulePre.text = 0.ToString ();
                }
                if (m_LabelCurFuleNext)
                    m_LabelCurFuleNext.text = m_para.dwCurPhysicalPoint.ToString();

                // Updates the shared player values: current points come from the notification
                // here, and the maximum comes from the new level row below.
                ssPlayerInfo.dwPhysicalPoint = (int)m_para.dwCurPhysicalPoint;



                if (m_LabelMaxFulePre)
                    m_LabelMaxFulePre.text = curLvExp.dwMaxPhysicalPoint.ToString();  
                if (m_LabelMaxFuleNext)
                    m_LabelMaxFuleNext.text = nextLvExp.dwMaxPhysicalPoint.ToString();

                ssPlayerInfo.dwMaxPhysicalPoint = (int)nextLvExp.dwMaxPhysicalPoint;


                if (m_LabelMaxGradePre)
                    m_LabelMaxGradePre.text = curLvExp.dwMaxCarLevel.ToString();       
                if (m_LabelMaxGradeNext)
                    m_LabelMaxGradeNext.text = nextLvExp.dwMaxCarLevel.ToString();    
               
                
                // A non-zero unlock ID reveals the new-function block and builds its localization
                // key from the ID; zero hides the block.
                if (nextLvExp.bUnlockID != 0u)
                {
                    if (m_NewFunction)
                        m_NewFunction.SetActiveRecursively(true);

                    string strNewFunctionName = "dw_CarTeamGrade_" + nextLvExp.bUnlockID.ToString();
                    if (m_LabelNewFunction)
                        m_LabelNewFunction.text = Localization.instance.Get(strNewFunctionName);
                }
                else
                {
                    if (m_NewFunction)
                        m_NewFunction.SetActiveRecursively(false);
                }

                // Refreshes the top navigation only when it exists, after the player values above
                // have changed.
                if (MenuComponent<dwMenuTopNav>.HasInstance)
                {
                    MenuComponent<dwMenuTopNav>.Refresh();
                }
            }
           
        }
        
        
    }


    void FillBaseData()
    {

    }

    public void OnClose()
    {
        // 关闭提示页面
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Destroys the previous popup and clears the reference so that Create's null check lets a new
    /// one be instantiated.
    /// </summary>
    static void ReleaseObject()
    {
        if (null != m_instance)
        {
            Destroy(m_instance.gameObject);
            m_instance = null;
        }
    }
}
