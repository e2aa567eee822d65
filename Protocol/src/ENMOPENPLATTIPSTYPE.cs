namespace Protocol
{
/// <summary>Protocol enum ENMOPENPLATTIPSTYPE (a share or platform tip kind, also the ShareDataConfig key). Share.cs
/// words a car, a weapon, a weekly and an all-time high-score share under the OPEN_PLAT_TIPS_TYPE_ spellings; the car
/// and weapon share screens and the end screen's score share pass the same kinds under their own spellings, which are
/// written as that member, listed after it, and share its number. The others keep their own.</summary>
public enum ENMOPENPLATTIPSTYPE
{
	ENMOPENPLATTIPSTYPE_FRD_INVITE_FUND = 0,
	ENMOPENPLATTIPSTYPE_MOTORCADE_TITLE = 1,
	ENMSNSSHARE_WARCARCELL = 2,
	EOPT_CSShareType_InvitFriend = 4,
	OPENPLATEVENTTIPSTYPE_REPORT_SHARE = 6,
	OPEN_PLAT_TIPS_TO_CHALLENGE = 7,
	OPEN_PLAT_TIPS_TO_REVENGE = 8,
	OPEN_PLAT_TIPS_TYPE_BEYOND_HIGH_SCORE = 9,
	SCORE_RECORD_SURPASS = OPEN_PLAT_TIPS_TYPE_BEYOND_HIGH_SCORE,
	OPEN_PLAT_TIPS_TYPE_HIGH_SCORE = 10,
	SCORE_SHARE = OPEN_PLAT_TIPS_TYPE_HIGH_SCORE,
	OPEN_PLAT_TIPS_TYPE_SHARE = 11,
	ET_PLAT_INVITE = OPEN_PLAT_TIPS_TYPE_SHARE,
	OPEN_PLAT_TIPS_TYPE_SHARE_WEAPON = 12,
	ENM_OPENPLATTIPSTYPE_WEAPON_SHARE = OPEN_PLAT_TIPS_TYPE_SHARE_WEAPON,
	SCORE_RECORD_EXCEED = 13,
}
}
