using UnityEngine;
using System;

[Serializable]
public class GradientColor
{
	public Color upColor = Color.white;
	public Color downColor = Color.white;
}
public class ChaColorCfg :MonoBehaviour
{
	public GradientColor[] chaColors;
}

public class ChaScoreAnim : LabelScoreAnim 
{
	public ChaColorCfg chaColorCfg;
	ssScoreMgr _scoreMgr;

	ssScoreMgr scoreMgr
	{
		get {
			if (_scoreMgr == null) {
				_scoreMgr = ssScoreMgr.Instance;
			}
			return _scoreMgr;
		}
	}

	int playerChaMax = 3;
	protected override void Update()
	{
		// Combo count is 1-based; the colour index is capped at playerChaMax - 1, so chaColors
		// needs at least that many entries. A combo of 0 or less keeps the current colour.
		int curIdx = scoreMgr.Combo - 1;


		if (chaColorCfg != null) 
		{
			if(curIdx + 1 >= playerChaMax){
				label.color = chaColorCfg.chaColors[playerChaMax-1].downColor;
			}
			else if(curIdx >= 0){
				label.color = chaColorCfg.chaColors[curIdx].downColor;
			}
		}

		base.Update ();
	}
	protected override void Awake(){
		// The cap is read before base.Awake so it is set before any base-class setup runs.
		playerChaMax = getChaMax();
		base.Awake ();
	}
	int getChaMax(){
		ssPlayerVehicle p = ssPlayerVehicle.Instance;
		uint type = p.VehicleID % 10;
		int max = 3;
		if(type == 0){
			max = 3;
		}
		else if(type == 1){
			max = 5;
		}
		else if(type == 2){
			max = 7;
		}
		else{
			max = 10;
		}
		return max;
	}
}
