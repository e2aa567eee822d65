using UnityEngine;
using Protocol;

/*由于每次从关卡返回 修改体力值 需hack根据下次游戏开始时间
* 广告页面开始活动是请求玩家基本信息获取下次游戏开始cd时间
* 修改体力值 Energy 需要再次请求体力值.
* */

public class ssLevelCD {
	/// <summary>
	/// Starts from the server's last-play time and is counted down by elapsed real time.
	/// </summary>
	public static double m_levelCD = 0;//下次可以游戏开始的时间戳  （实际 订为 服务器时间戳 + 剩余cd+ 游戏过程时间）
	public static float lastRealTime = 0;//上次体力记录时间点(上次关卡过程中的时间) 

	//使用玩家基本信息 服务器下次游戏开始时间 与广告页面开始的时间的差值 作为第一次 cd　，以后游戏　为关卡过程的add up
	public static void InitLevelCD(){
		m_levelCD = ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo.dwLastPlayTime;
	}
	public static void UpdateLevelCD(){
		float delttime = 0;
		// On the first update there is no previous timestamp, so the frame delta is used. Later
		// updates use real time since the last call, which also covers time spent paused.
		if(lastRealTime <= 0){
			delttime = Time.deltaTime;
		}else{
			delttime = Time.realtimeSinceStartup - lastRealTime;
		}
		lastRealTime = Time.realtimeSinceStartup;	
		m_levelCD -= delttime;//减去关卡过程的add up时间
	}

	public static float GetLevelCD(){
		return (float)m_levelCD;
	}
}
