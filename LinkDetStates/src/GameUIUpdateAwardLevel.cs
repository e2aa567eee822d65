/*
 * Drives the award level progress bar, its percent label and its end-point effect. Decreases snap
 * the bar down at once, and increases tween it up over ProgressBarTweenTime. Showing the effects
 * is delayed by that same time, so they appear as the tween ends.
 */
using UnityEngine;

public class GameUIUpdateAwardLevel : MonoBehaviour {

	public UIFilledSprite 		ALProgressBarSprite 		= null;
	public UIFilledSprite 		ALProgressBarSpriteBG 		= null;
	public UILabel 				ProgressBarPercent 			= null;
	public float 				ProgressBarTweenTime 		= 0.5f;
	public GameObject 			AwardLevelProgressBarEffect	= null;
	public GameObject 			AwardLevelProgressBarEffectEnd	= null;
	public Transform			AwardLevelProgressBarEffectEndPoint = null;
	public Transform			AwardLevelProgressBarEffectStartPoint = null;
	
	// Use this for initialization
	public void InitAwardLevelUI () {

		// Reset to empty with the effects hidden.
		SetALProgressBarSprite(0);
		SetAwardLevelState(false);
	}

	public  void SetALProgressBarSprite(float fillAmount)
	{
		if(ALProgressBarSprite)
		{
			if(ALProgressBarSprite.fillAmount > fillAmount)
			{
				ALProgressBarSprite.fillAmount = fillAmount;	
			}
			else
			{
		    	TweenFillAmount.Begin(ALProgressBarSprite.gameObject, ProgressBarTweenTime, fillAmount);
			}
		}
		if(ALProgressBarSpriteBG)
		{
			// The background fill jumps straight to the target, so it leads the tweened bar.
			ALProgressBarSpriteBG.fillAmount = fillAmount;
		}
		
		if(ProgressBarPercent)
		{
			// The percent is truncated, so 0.756 gives 75, followed by the localized suffix.
			ProgressBarPercent.text = ((int)(fillAmount * 100)).ToString() + Localization.instance.Get("LevelGoal_Rate");
		}
		
		if(AwardLevelProgressBarEffectEnd)
		{
			// The end effect moves along the line between the start and end points in proportion
			// to the fill; 0.5 puts it halfway.
			AwardLevelProgressBarEffectEnd.transform.position = Vector3.Lerp(AwardLevelProgressBarEffectStartPoint.position,AwardLevelProgressBarEffectEndPoint.position,fillAmount);	
		}
	}

	public void SetAwardLevelState(bool bShow)
	{
		if(bShow)
		{
			// Delayed by the tween time so the effects appear once the bar has filled.
			Invoke("ShowAwardLevelBarEffect",ProgressBarTweenTime);	
		}
		else
		{
			HideAwardLevelBarEffect();	
		}
	}
	
	void ShowAwardLevelBarEffect()
	{
		if(AwardLevelProgressBarEffect)
		{
			AwardLevelProgressBarEffect.SetActiveRecursively(true);
		}	
		if(AwardLevelProgressBarEffectEnd)
		{
			AwardLevelProgressBarEffectEnd.SetActiveRecursively(true);
		}			
	}
	
	void HideAwardLevelBarEffect()
	{
		if(AwardLevelProgressBarEffect)
		{
			AwardLevelProgressBarEffect.SetActiveRecursively(false);
		}
		if(AwardLevelProgressBarEffectEnd)
		{
			AwardLevelProgressBarEffectEnd.SetActiveRecursively(false);
		}
	}
}
