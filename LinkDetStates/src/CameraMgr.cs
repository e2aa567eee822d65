/*
 * Switches the scene's view between the main camera and show cameras loaded from resources,
 * blending from one to the next over a set time. Every blended change goes through
 * ChangeActiveCamera, which records the target and its parameters, snapshots the active camera's
 * pose and enters the Transition state. Each Update then drives the target, moves the active
 * camera toward it and advances the clock. Once the clock reaches the transition time, the target
 * becomes the active camera and the state returns to Normal. In Normal state, Update and
 * LateUpdate drive the shared follow camera when the active camera carries follow-vehicle
 * parameters. The start and destroyed show cameras are timed to hand the view back to the main
 * camera.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 摄像机管理器
/// 负责管理游戏中的所有类型的摄像机
/// </summary>
public class CameraMgr : MonoBaseModule, ICameraMgr
{
	#region 内部枚举定义

	/// <summary>
	/// Normal drives the active camera; Transition drives the target camera and blends the active
	/// one toward it. The value 0 is the field default, so a new manager starts in Normal.
	/// </summary>
	public enum CameraManagerState
	{
		Normal = 0,			// 正常状态
		Transition = 1,		// 切换状态
	}

	#endregion

	#region 内部变量定义
	/// <summary>
	/// Each of these lookups fetches its module from GamePub on first use and caches it; a null
	/// result is fetched again on the next access.
	/// </summary>
	private IInGameMgr _mInGameMgr;
	private IInGameMgr mInGameMgr {
		get {
			if(_mInGameMgr == null)
			{
				_mInGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>();
			}
			return _mInGameMgr;
		}
	}
	
	private IVehicleMgr _mVehicleMgr;
	private IVehicleMgr mVehicleMgr {
		get {
			if(_mVehicleMgr == null)
			{
				_mVehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
			}
			return _mVehicleMgr;
		}
	}
	
	/// <summary>
	/// The player's vehicle is cached once found; while the vehicle manager returns null, every
	/// access repeats the lookup.
	/// </summary>
	private IVehicle _mMyVehicle;
	private IVehicle mMyVehicle {
		get {
			if(_mMyVehicle == null)
			{
				_mMyVehicle = GamePub.GetInstance().GetModule<IVehicleMgr>().GetMyVehicle();
			}
			return _mMyVehicle;
		}
	}
	
	private IDwInGameTutorialMgr _mTutorialMgr;
	private IDwInGameTutorialMgr mTutorialMgr {
		get {
			if(_mTutorialMgr == null)
			{
				_mTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
			}
			return _mTutorialMgr;
		}
	}
	

	//当前应该显示的摄像机
	private GameObject mActiveCamera;
	
	//希望显示的剪辑
	private GameObject mDestCamera;
	
	//场景主摄像机
	private GameObject mMainCamera;
	
	//当前摄像机状态
	private CameraManagerState mCameraMangerState;
	
	//当前摄像机切换参数
	private NssTransitionCamParams mCameraTransitionParam;
	
	//摄像机切换时间
	private float transitionDeltaTime = 0;

    /// <summary>
    /// The active camera's pose when a transition starts. The linear blend interpolates from this
    /// fixed snapshot, not from the camera's pose as it moves each frame.
    /// </summary>
    private Vector3 transionPosition = Vector3.zero;
    private Quaternion transionRotation = new Quaternion(0, 0, 0, 1);
	
	//当前的tracing摄像机
	private NssFollowVehicleCamera mTracingCam;
	
	// 开始游戏的载入相机
	private NssTransitionCamParams StartGameCamera;
	// 开始游戏的载入相机的预计
	private string strStartGameCameraPath = "DriftMode/Camera/StartGameCamera";
	
	// 结束游戏的载入相机
	private NssTransitionCamParams EndGameCamera;
	// 结束游戏的载入相机的预计
	private string strEndGameCameraPath = "DriftMode/Camera/EndGameCamera";
	
	// 车辆摧毁镜头
	private NssTransitionCamParams DestroyedGameCamera;
	// 车辆摧毁镜头的预计
	private string strDestroyedGameCameraPath = "DriftMode/Camera/DestroyedGameCamera";
	
	// 车辆摧毁镜头实体
	private GameObject mDestroyedGameCamera;
	
	#endregion
	
	#region 接口实现
	
	
	/// <summary>
	/// Releases reource
	/// </summary>
	public void Release()
	{
		
		mMainCamera = null;
		mActiveCamera = null;
		mDestCamera = null;
		
		// Expects Start to have created the tracing camera, since it is released without a null
		// check.
		mTracingCam.Release();
		mTracingCam = null;		
		
		mCameraTransitionParam = null;
	}
	
	
	/// <summary>
	/// 摄像机管理器，初始化
	/// </summary>
	private void Start() 
	{
		Logger.DebugLog("[CameraMgr]Start!");
		// The main camera gets transition parameters that point at itself, so it can later be
		// passed to ChangeActiveCamera to blend back to it, as EndDestroyedShowCamera does.
		mMainCamera = GameObject.Find("Main Camera");

		var cameraTransParam = mMainCamera.AddComponent<NssTransitionCamParams>();
		if (cameraTransParam != null)
		{
			cameraTransParam.mDestCamera = mMainCamera;
		}

		mActiveCamera = mMainCamera;
		mDestCamera = null;

        mTracingCam = new NssFollowPlayerCamera();
	}
		
	
	/// <summary>
	/// 摄像机管理器，主函数	 
	/// 每帧更新当前相机的属性
	/// </summary>
	public void Update()
	{
		float dltTime = Time.deltaTime;
		// Frames with a near-zero delta, such as while time is scaled to 0, are skipped whole, so
		// neither the blend nor its clock advances.
		if(dltTime <= 0.00001f)
		{
			return;
		}
		
		switch(mCameraMangerState)
		{
			case CameraManagerState.Transition:
			{
				UpdateCameraTransition(dltTime);
			} break;
			case CameraManagerState.Normal:
			{
				UpdateCamera(mActiveCamera, dltTime);
			} break;
		}
		
		// This runs after UpdateCameraTransition in the same frame, so the frame in which the
		// clock first reaches the transition time both finishes the switch and returns to Normal.
		UpdateCameraManagerState(dltTime);
		
	}
	
	/// <summary>
	/// LateUpdate
	/// </summary>
	public void LateUpdate()
	{
		float dltTime = Time.deltaTime;
		if(dltTime <= 0.00001f)
		{
			return;
		}
		
		switch(mCameraMangerState)
		{
			case CameraManagerState.Normal:
			{
				LateUpdateCamera(mActiveCamera, dltTime);
			}
			break;
		}	
		
	}
	
	/// <summary>
	/// 更新摄像机管理器的状态
	/// </summary>
	/// <param name="deltaTime">DeltaTime.</param>
	public void UpdateCameraManagerState(float deltaTime)
	{
		if(mCameraMangerState == CameraManagerState.Transition &&
			mCameraTransitionParam != null								  &&
			transitionDeltaTime >= mCameraTransitionParam.mTransitionTime)
		{
			mCameraMangerState = CameraManagerState.Normal;
		}

		// The clock keeps growing in Normal state too; it only matters during a transition and is
		// reset to 0 by ChangeActiveCamera.
		transitionDeltaTime += deltaTime;
	}
	
	/// <summary>
	/// 更新摄像机的切换 
	/// </summary>
	public void UpdateCameraTransition(float deltaTime)
	{
		if(transitionDeltaTime < mCameraTransitionParam.mTransitionTime)
		{
			//更新切换后的摄像机
			UpdateCamera(mDestCamera ,deltaTime);
			
			// 插值
			if(mCameraTransitionParam != null)
			{
				//执行切换	
				switch(mCameraTransitionParam.mCameraTransitionType)
				{
					// Force transitions do no blending: the active camera keeps its pose until the
					// time runs out, and then the target takes over.
					case NssTransitionCamParams.CameraTransitionType.ForceTransition:
					break;
					case NssTransitionCamParams.CameraTransitionType.LinearInterpolation:
					{
						// A positive transition time keeps the division below from dividing by
						// zero.
						if (mCameraTransitionParam.mTransitionTime > 0 && 
							mActiveCamera != null && 
							mDestCamera != null)
						{
							var srcTrans = mActiveCamera.GetComponent<Transform>();
							var dstTrans = mDestCamera.GetComponent<Transform>();
							
							// Example: with mTransitionTime 2 and a clock of 0.5, the fraction is
							// 0.25, so the camera sits a quarter of the way from the snapshot
							// position to the target's current position.
							srcTrans.position = transionPosition + (transitionDeltaTime / (mCameraTransitionParam.mTransitionTime)) * (dstTrans.position - transionPosition);
							// Rotation blends from the snapshot with the same 0..1 fraction as the
							// position.
							srcTrans.rotation = Quaternion.Slerp(transionRotation, dstTrans.rotation, transitionDeltaTime / (mCameraTransitionParam.mTransitionTime));
						}
					}
					break;	
				}
			}
		}
		else if(transitionDeltaTime >= mCameraTransitionParam.mTransitionTime)
		{
			//通过切换的时间检测，判断在执行transition结束
			NssCamBaseParam.CameraBaseType camType = NssCamBaseParam.CameraBaseType.None;
			// The target's kind is chosen by its components, and follow-vehicle parameters win
			// over base parameters. A target with neither stays type None, is not activated, and
			// is still cleared below.
			if(mDestCamera.GetComponent<NssFollowVehicleCamParams>() != null)
			{
				camType = NssCamBaseParam.CameraBaseType.NssFollowVehicleCamera;
			}
			else if(mDestCamera.GetComponent<NssCamBaseParam>() != null)
			{
				camType = NssCamBaseParam.CameraBaseType.CameraPathAnimator;
			}
			
			//设置激活摄像机的状态
			switch(camType)
			{
				case NssCamBaseParam.CameraBaseType.NssFollowVehicleCamera:
				{
					SetActiveCamera(mDestCamera);
				}
				break;
				case NssCamBaseParam.CameraBaseType.CameraPathAnimator:
				{
					//更新当前期待动画起始摄像机
					SetActiveCamera(mDestCamera);
					NssCamBaseParam nssCamBaseParm 	= mDestCamera.GetComponent<NssCamBaseParam>();
					if(nssCamBaseParm != null && nssCamBaseParm.mCamraController != null)
					{
					}
				}
				break;			
			}
			
			mDestCamera									= null;
		}
	}
	
	
	/// <summary>
	/// 继续更新摄像机
	/// </summary>
	/// <param name="deltaTime">DeltaTime.</param>
	public void UpdateCamera(GameObject camera, float deltaTime)
	{
		if(camera != null)
		{
			// Follow-vehicle cameras are all driven through the single shared mTracingCam,
			// whichever GameObject is passed in; path-animator cameras get no per-frame work here.
			NssCamBaseParam.CameraBaseType camType = _GetCameraType(camera);
			switch(camType)
			{
				case NssCamBaseParam.CameraBaseType.NssFollowVehicleCamera:
				{
					mTracingCam.UpdateCamera(deltaTime);
				}
				break;
				case NssCamBaseParam.CameraBaseType.CameraPathAnimator:
				{
					
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// LateUpdate摄像机
	/// </summary>
	/// <param name="camera">Camera.</param>
	/// <param name="deltaTime">Delta time.</param>
	public void LateUpdateCamera(GameObject camera, float deltaTime)
	{
		if(camera != null)
		{
			NssCamBaseParam.CameraBaseType camType = _GetCameraType(camera);
			switch(camType)
			{
			case NssCamBaseParam.CameraBaseType.NssFollowVehicleCamera:
			{
				mTracingCam.LateUpdateCamera(deltaTime);
			}break;
			default:
				break;
			}
			
		}
	}
	
	
	/// <summary>
	/// 通过参数，进行切换
	/// </summary>
	public void ChangeActiveCamera(NssTransitionCamParams transitionParam)
	{
		// Null requests and requests for the camera that is already active are ignored. A request
		// made during a running transition resets the clock and snapshots the active camera's
		// current, partly blended pose.
		if(transitionParam != null && transitionParam.mDestCamera != mActiveCamera)
		{
			mDestCamera = transitionParam.mDestCamera;
			mCameraTransitionParam = transitionParam;
			mCameraMangerState = CameraManagerState.Transition;
			transitionDeltaTime = 0;
			
			
			var srcTrans = mActiveCamera.GetComponent<Transform>();
			var dstTrans = mDestCamera.GetComponent<Transform>();

			transionPosition = srcTrans.position;
            transionRotation = srcTrans.rotation;
		}
	}
	
	
	/// <summary>
	/// 设置当前的摄像机
	/// </summary>
	/// <param name="c">The Alpha Camera.</param>
	public void SetActiveCamera(GameObject c)
	{
		// Requires mActiveCamera to be set. The old camera and all its children are deactivated
		// before the new one is activated.
		if(c != mActiveCamera)
		{
			mActiveCamera.SetActiveRecursively(false);
			c.SetActiveRecursively(true);
			
			mActiveCamera = c;
		}
	}
	
	/// <summary>
	/// 切换跟随摄像机的类型
	/// </summary>
	/// <param name="t">T.</param>
	public void ChangeFollowCameraType(NssFollowVehicleType t)
	{
		if(mTracingCam != null)
		{
			mTracingCam.SetFollowCameraType(t);
		}
	}
	
	/// <summary>
	/// 获取当前的摄像机
	/// </summary>
	/// <returns>The curactive camera.</returns>
	public GameObject GetCurActiveCamera()
	{
		return mActiveCamera;
	}
	
	
	#endregion
	
	

	#region 内部功能实现
	
	/// <summary>
	/// 获取摄像机类型
	/// </summary>
	/// <returns>The camera type.</returns>
	/// <param name="camera">Camera.</param>
	private NssCamBaseParam.CameraBaseType _GetCameraType(GameObject camera)
	{
		NssCamBaseParam.CameraBaseType camType = NssCamBaseParam.CameraBaseType.None;
		if(camera.GetComponent<NssFollowVehicleCamParams>() != null)
		{
			camType = NssCamBaseParam.CameraBaseType.NssFollowVehicleCamera;
		}
		else if(camera.GetComponent<NssCamBaseParam>() != null)
		{
			camType = NssCamBaseParam.CameraBaseType.CameraPathAnimator;
		}
		
		return camType;
	}
	
	// 开始游戏摄像机
	public void ChangeToStartShowCamera()
	{
		// The prefab is spawned 100 units below the origin and then moved. It is placed at the
		// point the vehicle's current auto-navigation curve samples at 0, facing the point it
		// samples at 1.
		GameObject camera = Instantiate(Resources.Load(strStartGameCameraPath), new Vector3(0, -100f, 0), Quaternion.identity) as GameObject;
		
		// 设置信息
		if(camera != null && mMyVehicle != null)
		{
			camera.transform.parent = null;
			
			Vector3 p1 = mMyVehicle.ACC.GetCurrentAutoNaviCurve().SampleCurvePoint(0);
			Vector3 p2 = mMyVehicle.ACC.GetCurrentAutoNaviCurve().SampleCurvePoint(1);
			
			camera.transform.localPosition = p1;
			camera.transform.LookAt(p2);
			
			StartGameCamera = camera.GetComponent<NssTransitionCamParams>();
			
			ChangeActiveCamera(StartGameCamera);
			
			// How long the start camera is shown comes from the prefab's own mStartCameraTime.
			StartCoroutine(EndStartShowCamera(StartGameCamera.mStartCameraTime));
		}
		else
		{
			Logger.ErrorLog("Can Not Init Start Game Camera!");
		}
	}
	
	/// <summary>
	/// After the wait, a tutorial game first enters the welcome step and pauses 0.1 seconds. The
	/// view then snaps to the main camera without blending, the state is forced to Normal, the
	/// start camera is destroyed, and the game moves to the StartSkill step.
	/// </summary>
	IEnumerator EndStartShowCamera(float fStartCameraTime)
	{
		yield return new WaitForSeconds(fStartCameraTime);
		if(mTutorialMgr.InTutorial()){
			mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.Welcome_Talk);
			yield return new WaitForSeconds(0.1f);
		}
		SetActiveCamera(mMainCamera);
		mCameraMangerState = CameraManagerState.Normal;
		mDestCamera = null;
		Destroy(StartGameCamera.gameObject);
		
		if(mInGameMgr != null)
		{
			mInGameMgr.EnterStep(InGameStep.StartSkill);
		}
	}
	
	public void ChangeToEndShowCamera()
	{
		// A new end camera is instantiated on every call and parented to the vehicle root at zero
		// offset and rotation, so it moves with the vehicle. No timer ends it; it stays until
		// another change.
		GameObject camera = Instantiate(Resources.Load(strEndGameCameraPath), new Vector3(0, -100f, 0), Quaternion.identity) as GameObject;
		
		// 设置信息
		if(camera != null && mMyVehicle != null)
		{
			// 绑定到玩家身上
			camera.transform.parent = mMyVehicle.GetRootGO().transform;
			camera.transform.localPosition = Vector3.zero;
			camera.transform.localEulerAngles = Vector3.zero;
			
			EndGameCamera = camera.GetComponent<NssTransitionCamParams>();
			
			ChangeActiveCamera(EndGameCamera);
		}
		else
		{
			Logger.ErrorLog("Can Not Init End Game Camera!");
		}
	}
	
	public void ChangeToDestroyedShowCamera()
	{
		// The destroyed camera is created once and reused, so it is reactivated on each call;
		// EndDestroyedShowCamera may have deactivated it.
		if(mDestroyedGameCamera == null)
		{
			mDestroyedGameCamera = Instantiate(Resources.Load(strDestroyedGameCameraPath), new Vector3(0, -0f, 0), Quaternion.identity) as GameObject;
		}
		
		// 设置信息
		if(mDestroyedGameCamera != null && mMyVehicle != null)
		{
			mDestroyedGameCamera.SetActiveRecursively(true);
			
			// 绑定到玩家身上
			mDestroyedGameCamera.transform.parent = mMyVehicle.GetRootGO().transform;
			mDestroyedGameCamera.transform.localPosition = Vector3.zero;
			mDestroyedGameCamera.transform.localEulerAngles = Vector3.zero;
			
			DestroyedGameCamera = mDestroyedGameCamera.GetComponent<NssTransitionCamParams>();
			
			ChangeActiveCamera(DestroyedGameCamera);
			
			// The switch back is scheduled by method name after the prefab's mStartCameraTime.
			Invoke("EndDestroyedShowCamera", DestroyedGameCamera.mStartCameraTime);
			
		}
		else
		{
			Logger.ErrorLog("Can Not Init End Game Camera!");
		}
	}
	
	private void EndDestroyedShowCamera()
	{
		NssTransitionCamParams mainCam = mMainCamera.GetComponent<NssTransitionCamParams>();
		
		if(mainCam != null)
		{	
			Logger.DebugLog("EndDestroyedShowCamera()");
			
			// If the blend to the destroyed camera never finished, that camera is hidden before
			// blending back to the main camera. Without transition parameters on the main camera,
			// nothing changes.
			if(mActiveCamera != mDestroyedGameCamera)
			{
				mDestroyedGameCamera.SetActiveRecursively(false);
			}
			ChangeActiveCamera(mainCam);
		}
	}
	/// <summary>
	/// These explicit IModule members forward to the base class methods of the same names.
	/// </summary>
	void IModule.SetModuleName(string name)
	{
		SetModuleName(name);
	}
	
	string IModule.GetModuleName()
	{
		return GetModuleName();
	}
	
	void IModule.SetGamePub(IGamePub gamepub)
	{
		SetGamePub(gamepub);
	}
	
	IGamePub IModule.GetGamePub()
	{
		return GetGamePub();
	}
	
	#endregion
}
