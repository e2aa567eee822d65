/*
 * Shows one skill icon slot: InitSkillItem displays the sprite named after the skill ID with a
 * signed, coloured value, and ScaleDisappear shrinks an active slot to zero over 0.5 s.
 */
using UnityEngine;

public class dwMenuStartSkillItem : MonoBehaviour {

	public UISprite		SkillIcon;
	public UILabel		SkillValue;

	public void InitSkillItem(dwMenuStartSkillCarItem.SkillItem stSkillItem, bool bPositive, Color StrColor)
	{
		SkillIcon.spriteName = stSkillItem.SkillID.ToString();

		string StrSymbol = (bPositive) ? "+" : "-";
		// A positive value of 15 reads "+15" and a negative one "-15".
		SkillValue.text = StrSymbol + stSkillItem.SkilltValue.ToString();
		SkillValue.color = StrColor;

		// Restoring full scale undoes an earlier ScaleDisappear tween before the slot is shown
		// again.
		transform.localScale = Vector3.one;
		gameObject.SetActiveRecursively(true);
	}

	public void ScaleDisappear()
	{
		if(gameObject.active)
		{
			TweenScale mTweenScale = TweenScale.Begin(gameObject, 0.5f, Vector3.zero);
			mTweenScale.method = UITweener.Method.EaseInOut;
		}
	}
}
