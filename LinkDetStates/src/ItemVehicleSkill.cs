/*
 * Shows one vehicle skill's icon and description. Both strings start empty and are filled by
 * ssPlayerProfile.GetVehicleSkillDesc through ref parameters.
 */
using UnityEngine;
using SSRes;
using Protocol;

public class ItemVehicleSkill : MonoBehaviour {
	public UISprite vehicleSkillIcon;
	public UILabel vehicleSkillDesc;
	#region Methods
	public void Init(Protocol.VehicleSkill _skill){
		string skillDesc = string.Empty;
		string skillIcon = string.Empty;
		ssPlayerProfile.GetVehicleSkillDesc(_skill, ref  skillDesc, ref skillIcon);
		vehicleSkillDesc.text = skillDesc;
		vehicleSkillIcon.spriteName = skillIcon;
		
	}
	
	#endregion
}
