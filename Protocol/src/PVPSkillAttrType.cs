namespace Protocol
{
/// <summary>Attribute of a PVP skill (SkillAttr.bAttrType); 2, 3 and 4 are effect times and values.</summary>
public enum PVPSkillAttrType
{
	IR_PVPSKILL_ATTR_HOSTILE_DMG = 1,
}
}
