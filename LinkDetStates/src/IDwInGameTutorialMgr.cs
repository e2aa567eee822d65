using UnityEngine;

/// <summary>
/// 漂移世界Tutorial游戏内管理器接口
/// </summary>
public interface IDwInGameTutorialMgr : IModule
{
	/// <summary>
	/// 尝试进入Tutorial指定步骤
	/// </summary>
	/// <param name="eStep">指定步骤</param>
	void TryEnterTutorialStep(EDWTUTORIALSTEP eStep);
	
	/// <summary>
	/// 是否处于Tutorial中
	/// </summary>
	/// <returns>处于Tutorial中返回true，否则返回false</returns>
	bool InTutorial();
	
	/// <summary>
	/// 是否处于该步骤中
	/// </summary>
	/// <param name="eStep">待检查步骤</param>
	/// <returns>处于该步骤中返回true，否则返回false</returns>
	bool InStep(EDWTUTORIALSTEP eStep);
	
	/// <summary>
	/// 当前tutorial游戏是否暂停
	/// </summary>
	/// <returns>暂停返回true，否则返回false</returns>
	bool IsPause();
	
	/// <summary>
	/// 当前tutorial游戏是否可以响应UI消息
	/// </summary>
	/// <returns>可以响应UI消息返回true，否则返回false</returns>
	bool CanInPutUIMessage();
	
	/// <summary>
	/// 当前tutorial游戏是否可以使用氮气
	/// </summary>
	/// <returns>可以使用返回true，否则返回false</returns>
	bool CanUseN2o();
}
