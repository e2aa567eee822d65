/*
 * Shows a car's experience gain after a round. A slider animates from the old total to the new
 * one, and the car's level rises as thresholds are crossed. FillData resets the animation, sizes
 * its duration by the levels gained and creates the car item at the old level. Update then
 * interpolates the experience each frame and turns it into a level and progress ratio through
 * Exp2LevelAndRatio. A level-up tip is spawned once, and a level-up effect for each level gained.
 */
using UnityEngine;

public class dwItemEndRoundCar : MonoBehaviour
{
	public dwItem      ItemPerfab;
	public UISlider    ExpSlider;
	public UILabel     ExpLabel;
	public GameObject  UI_UpGradedTip;
	public GameObject  FX_UpGradedTip;
    
    private uint OldLevel;
    private float LerpExp;
    private float SourceExp;
    private float TargetExp;
    private float LerpBeginTime;
    private float ExpLerpTime = 2f;	// 超过多久Lerp到满
    private uint VehicleID;
    
    private bool m_bUpgraded;
    private dwItem m_ItemInst;
    private uint m_LastLevel;

	/// <summary>
	/// Walks up the level table from lastLevel, or from level 1 with a floor of 0, until exp is
	/// below the next level's threshold. With thresholds 100 for level 2 and 250 for level 3, exp
	/// 175 gives level 2 and ratio (175 - 100) / 150 = 0.5. If no next level exists the ratio is 1.
	/// The walk never moves down, so lastLevel must not exceed the level that exp reaches.
	/// </summary>
	private void Exp2LevelAndRatio(uint VehicleID, float exp, out uint level, out float ratio, uint lastLevel = 0)
	{
		float CurLevelFloor = 0f, NextLevelFloor = 0f;
		if(lastLevel != 0)
		{
			level = (uint)lastLevel;
			SSRes.DriftCarLevel cfg = dwDriftCarLevelCfg.GetCarLevelCfg(VehicleID, level);
			if(cfg != null)
			{
				CurLevelFloor = cfg.dwCurExp;
			}
		}
		else
		{
			level = 1;
		}

		while(true)
		{
			SSRes.DriftCarLevel cfg = dwDriftCarLevelCfg.GetCarLevelCfg(VehicleID, level+1);
			if(cfg == null)
			{
				// 满级啦；
				ratio = 1f;
				break;
			}
			
			NextLevelFloor = cfg.dwCurExp;
			
			if(exp < NextLevelFloor)
			{
				float level_need = exp - CurLevelFloor;
				if(NextLevelFloor - CurLevelFloor == 0)
				{
					// 两级经验相同时进度为0；
					ratio = 0f;
				}
				else
				{
					ratio = level_need / (NextLevelFloor - CurLevelFloor);
				}
				break;
			}

			// 继续搜索下一级
			level++;
			CurLevelFloor = NextLevelFloor;
		}
	}
    
    void Update() 
    {	
    	// 先Lerp ExpSlider的值；
		float lerpTime = (Time.time - LerpBeginTime) / this.ExpLerpTime;
	    // Mathf.Lerp clamps the fraction, so after ExpLerpTime seconds the value stays at
	    // TargetExp.
	    this.LerpExp = Mathf.Lerp(this.SourceExp, this.TargetExp, lerpTime);

		uint level = 0;
		float ratio = 0;
		Exp2LevelAndRatio(this.VehicleID, this.LerpExp, out level, out ratio, m_LastLevel);
		// Caching the level lets the next frame resume the search here rather than from level 1.
		m_LastLevel = (uint)level;
		if(ExpSlider != null)
		{
			this.ExpSlider.sliderValue = ratio;
		}

		if(m_ItemInst != null && m_ItemInst.itemProperty != null)
		{
			// 刷新Level；
			m_ItemInst.itemProperty.level = (int)level;
			m_ItemInst.RefreshLevel();
		}

        if(UI_UpGradedTip != null && FX_UpGradedTip != null)
        {
			if(level > OldLevel)
			{
				// The tip is spawned only for the first level gained and the effect for each one;
				// both are destroyed after 3 seconds.
				if(!m_bUpgraded)
				{
					// 升级提示；
					GameObject GOTip = UnityEngine.Object.Instantiate(UI_UpGradedTip) as GameObject;
					if(GOTip != null)
					{
						ssUtil.Attach2Parent(GOTip.transform, this.transform);
						GameObject.Destroy(GOTip, 3F); // 3秒后删除；
					}
				}
				
				GameObject GO = UnityEngine.Object.Instantiate(FX_UpGradedTip) as GameObject;
				if(GO != null)
				{
					ssUtil.Attach2Parent(GO.transform, this.transform);
					GameObject.Destroy(GO, 3F); // 3秒后删除；
				}

				OldLevel = level;
				m_bUpgraded = true;
			}
		}
    }
	
    //获得物资
    public void FillData(dwDialogDriftEndRoundScucess menu, uint vehicleID, ulong sourceExp, ulong targetExp)
    {
    	m_LastLevel = 0;
    	m_bUpgraded = false;
    	this.LerpExp = sourceExp;
    	this.SourceExp     = sourceExp;
    	this.TargetExp     = targetExp;
        this.LerpBeginTime = Time.time;
        this.VehicleID = vehicleID;

		uint sourceLevel = 0;
		float sourceRatio = 0f;
		Exp2LevelAndRatio(this.VehicleID, sourceExp, out sourceLevel, out sourceRatio);
		this.OldLevel = sourceLevel;
		
		uint targetLevel = 0;
		float targetRatio = 0f;
		Exp2LevelAndRatio(this.VehicleID, targetExp, out targetLevel, out targetRatio);
		// Two levels gained give 0.8 + 0.8 * 2 = 2.4 seconds.
		ExpLerpTime = 0.8f + 0.8f * (targetLevel - sourceLevel); // 每升一级多0.8秒
		if(ExpLabel != null)
		{
			ulong expAdd = targetExp - sourceExp;
            ExpLabel.text = string.Format(Localization.instance.Get("dwEndRoundScucess_CarExp"), expAdd);
		}

		if(ItemPerfab != null)
		{
			m_ItemInst = UnityEngine.Object.Instantiate(ItemPerfab) as dwItem;
			if(m_ItemInst != null)
			{
				ssUtil.Attach2Parent(m_ItemInst.transform, this.transform);
				m_ItemInst.InitItem(this.VehicleID,
	                SSRes.THINGTYPE.THING_CAR,
	                0,
	                (int)this.OldLevel, // 要从上一次Level开始显示；
	                false,
	                0,
	                false,
	                false, 
	                false, 
	                false); // 为了升级动画；
	                               
		        // 为了播放展示动画；
		        if(menu != null)
		        {
		        	UIButtonMessage btnMsg = m_ItemInst.GetComponent<UIButtonMessage>();
		        	btnMsg.target = menu.gameObject;
		        }
			}
		}
    }
}
