namespace Protocol
{
/// <summary>Protocol enum FRIEND_CHALLENGE_INFO_TYPE (STFriendChallengeInfo.bInfoType), numbered as MenuPVP reads it: 0 a challenge
/// the player sent (the friend has no score yet), 1 a challenge the friend sent (the friend's score, answered from the
/// garage), 2 a finished one (both scores, deleted once seen). The friend list, the world PVP friend list, the friend item
/// and ssGameData spell the three their own way (sent: tips, invite; received: answer, incoming, the score read after an
/// answer; finished: approved, waiting, replied); each is written as that member and shares its number.</summary>
public enum FRIEND_CHALLENGE_INFO_TYPE
{
	FCIT_CHANLLENGER = 0,
	TARGET = FCIT_CHANLLENGER,
	FRIEND_CHALLENGE_INFO_INVITED = FCIT_CHANLLENGER,
	FCIT_BECHALLANGER = 1,
	SELF_VS_RIVAL = FCIT_BECHALLANGER,
	FRIEND_CHALLENGE_INFO_BE_CHALLENGED = FCIT_BECHALLANGER,
	FRIEND_CHALLENGE_INFO_TYPE_GAME_RESULT = FCIT_BECHALLANGER,
	FCIT_APPORVE = 2,
	WAITING_ACCEPT = FCIT_APPORVE,
	FRIEND_CHALLENGE_INFO_BACKED = FCIT_APPORVE,
}
}
