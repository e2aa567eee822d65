/*
 * Exposes public widget slots for a ranking row's rank, portrait, nickname and score, with a
 * lazily cached player-info property and empty Start and Update.
 */
using UnityEngine;

public class ItemRank : MonoBehaviour {

	private ssPlayerInfo _playerInfo;
	
	private ssPlayerInfo playerInfo
	{
		get {
			if(_playerInfo == null)
			{
				_playerInfo = ssPlayerInfo.Instance;
			}
			return _playerInfo;
		}
	}
	
	public UILabel rank;
    public UITexture portrait;
    public UILabel nickName;
    public UILabel score;
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
		
}
