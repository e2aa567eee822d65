/*
 * Turns keyboard keys and in-game menu buttons into a vehicle control state once per update. It
 * then writes throttle, steering, handbrake, left/right and drift values into the shared
 * VehicleCtrlInput. _GetInputState runs first and caches the left/right press flags, which
 * _UpdateLRButton later copies out. When left and right are both held, per-state press timestamps
 * decide which direction wins.
 */
using UnityEngine;

public class InputModule : UserInputProc
{
	protected enum InnerInputState
	{
		None = 0,
		Forward = 1, 			//加速
		Reverse = 2, 			//刹车
		ForwardLeft = 3,		//加速左转
		ForwardRight = 4, 		//加速右转
		ReverseLeft = 5, 		//刹车左转
		ReverseRight = 6, 		//刹车右转
		SlideLeft = 7,			//左飘（只飘）
		SlideRight = 8, 		//右飘（只飘）
		
		State_End,
	}
	protected InnerInputState mInputState;
	protected InnerInputState mRecordState;
	
	protected bool mLPressState;
	protected bool mRPressState;
	
	/// <summary>
	/// Indexed by state number. A value of 0 means the matching direction is not held; otherwise it
	/// holds the time that direction was first pressed.
	/// </summary>
	protected float[] mInputTimeStamp = new float[(int)InnerInputState.State_End];
	
	public InputModule() 
	{
		mInputData = new VehicleCtrlInput();
	}
	
    public override void UpdateInput(float deltaTime) 
	{
		// The state must be computed first, because the later steps read it and the cached
		// left/right flags.
		mInputState = _GetInputState();
		
		_UpdateThrottle(mInputState, mInputData, deltaTime);
		_UpdateSteering(mInputState, mInputData, deltaTime);
		_UpdateHandbrake(mInputData, deltaTime);
		
		_UpdateLRButton(mInputData, deltaTime);
		_UpdateDriftButton(mInputData, deltaTime);
	}
	
	public override bool IsNoInput()
	{
		return mInputState == InnerInputState.None;
	}
    
	//////////////////////////
	
	private InnerInputState _GetInputState()
	{
		float curTimeStamp = Time.realtimeSinceStartup;
		
		mLPressState = Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) ||  (MenuComponent<dwMenuInGame>.HasInstance && MenuComponent<dwMenuInGame>.Instance.bLeftBtnPressed);
		mRPressState = Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || (MenuComponent<dwMenuInGame>.HasInstance && MenuComponent<dwMenuInGame>.Instance.bRightBtnPressed);
		
		int Forward_Left = (int)InnerInputState.ForwardLeft;
		int Forward_Right = (int)InnerInputState.ForwardRight;
		int Slide_Left = (int)InnerInputState.SlideLeft;
		int Slide_Right = (int)InnerInputState.SlideRight;
		
		// Forward takes priority over reverse. It clears the slide timestamps so that a slide held
		// before accelerating starts timing afresh.
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
		{
			_FlushTimeStamp(Slide_Left, false, curTimeStamp);
			_FlushTimeStamp(Slide_Right, false, curTimeStamp);
			
			_FlushTimeStamp(Forward_Left, mLPressState, curTimeStamp);
			_FlushTimeStamp(Forward_Right, mRPressState, curTimeStamp);
			
			// If left and right were pressed in the same frame, their timestamps are equal, the
			// result is None, and plain Forward is returned.
			InnerInputState state = _CalcuLRState(mLPressState, mRPressState, Forward_Left, Forward_Right);
			if ( state != InnerInputState.None )
				return state;
			
			return InnerInputState.Forward;
		}
		else
		{
			_FlushTimeStamp(Forward_Left, false, curTimeStamp);
			_FlushTimeStamp(Forward_Right, false, curTimeStamp);
		}
		
		if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
		{
			_FlushTimeStamp(Slide_Left, false, curTimeStamp);
			_FlushTimeStamp(Slide_Right, false, curTimeStamp);
			
			// Reverse ignores the timestamps, so when both sides are held, left wins.
			if (mLPressState)
				return InnerInputState.ReverseLeft;

			if (mRPressState)
				return InnerInputState.ReverseRight;

			return InnerInputState.Reverse;
		}
		else
		{
			_FlushTimeStamp(Slide_Left, mLPressState, curTimeStamp);
			_FlushTimeStamp(Slide_Right, mRPressState, curTimeStamp);
		}
		
		// Returns None when no direction is held or when both sides were pressed at the same
		// instant.
		return _CalcuLRState(mLPressState, mRPressState, Slide_Left, Slide_Right);
	}
	
	protected void _UpdateThrottle(InnerInputState inputState, VehicleCtrlInput outData, float deltaTime)
	{
		outData.mLastFrameForwardVal = outData.mForwardVal;

		float forwardVal = 0;
		switch (inputState)
		{
		case InnerInputState.Forward:
		case InnerInputState.ForwardLeft:
		case InnerInputState.ForwardRight:
			forwardVal = 1;
			outData.mForwardDuration += deltaTime;
			break;
		case InnerInputState.Reverse:
		case InnerInputState.ReverseLeft:
		case InnerInputState.ReverseRight:
			forwardVal = -1;
			outData.mForwardDuration += deltaTime;
			break;
		}

		// The duration resets when the direction flips or when either value is zero. For example,
		// going from 0 to 1 gives a product of 0, so the first frame of accelerating reports a
		// duration of 0; the next 1×1 frame accumulates deltaTime.
		float product = forwardVal * outData.mForwardVal;
		if (product < 0 || NssTools.IsZero(product))
		{
			outData.mForwardDuration = 0;
		}

		outData.mForwardVal = forwardVal;
	}
	
	protected void _UpdateSteering(InnerInputState inputState, VehicleCtrlInput outData, float deltaTime)
	{
		outData.mLastFremeSteeringVal = outData.mSteeringVal;

		bool steerContinue = false;
		switch (inputState)
		{
		case InnerInputState.ForwardLeft:
		// The reverse states steer mirrored: ReverseRight pushes toward -1, the same as
		// ForwardLeft.
		case InnerInputState.ReverseRight:
		case InnerInputState.SlideLeft:
		{
			steerContinue = true;
			// A value on the opposite side is dropped to 0 first, so reversing steering restarts
			// from centre instead of easing back through it.
			if (outData.mSteeringVal > 0)
			{
				outData.mSteeringVal = 0;
			}

			// Eases toward -1 at a rate of deltaTime×2. With deltaTime 0.02 starting from 0, one
			// frame gives -0.04.
			outData.mSteeringVal = Mathf.Lerp(outData.mSteeringVal, -1, deltaTime * 2);
			outData.mSteeringDuration += deltaTime;
		}
		break;
		case InnerInputState.ForwardRight:
		case InnerInputState.ReverseLeft:
		case InnerInputState.SlideRight:
		{
			steerContinue = true;
			if (outData.mSteeringVal < 0)
			{
				outData.mSteeringVal = 0;
			}

			outData.mSteeringVal = Mathf.Lerp(outData.mSteeringVal, 1, deltaTime * 2);
			outData.mSteeringDuration += deltaTime;
		}
		break;
		default:
			outData.mSteeringDuration = 0f;
			break;
		}

		// Any state without steering snaps steering straight back to 0.
		if (!steerContinue)
		{
			outData.mSteeringVal = 0;
		}
	}
	
	protected int _S2Num(InnerInputState s)
	{
		return (int)s;
	}
	
	protected InnerInputState _Num2S(int n)
	{
		return (InnerInputState)n;
	}
	
	protected void _UpdateDriftButton(VehicleCtrlInput outData, float deltaTime)
	{
		// 左右飘按键
		outData.mLDriftButton = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.Q) || (MenuComponent<dwMenuInGame>.HasInstance && MenuComponent<dwMenuInGame>.Instance.bLeftDriftBtnPressed);
		outData.mRDriftButton = Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.E) || (MenuComponent<dwMenuInGame>.HasInstance && MenuComponent<dwMenuInGame>.Instance.bRightDriftBtnPressed);
	}
	
	protected void _UpdateLRButton(VehicleCtrlInput outData, float deltaTime)
	{
		outData.mLButton = mLPressState;
		outData.mRButton = mRPressState;
	}
	
    
	private void _UpdateHandbrake(VehicleCtrlInput outData, float deltaTime)
	{
		// If both shift keys are held, right shift wins with 1, because it is checked last.
		outData.mHandBrake = 0;
		if(Input.GetKey(KeyCode.LeftShift))
			outData.mHandBrake = -1;
		if(Input.GetKey(KeyCode.RightShift))
			outData.mHandBrake = 1;
	}
	
	private void _FlushTimeStamp(int id, bool press, float timeStamp)
	{
		if ( press )
		{
			// Only the first press time is kept, so holding the key does not refresh it and the
			// earlier press keeps priority.
			if ( mInputTimeStamp[id] < 0.00001f )
				mInputTimeStamp[id] = timeStamp;
		}
		else
		{
			mInputTimeStamp[id] = 0;
		}
	}
	
	private InnerInputState _CalcuLRState(bool bl, bool br, int lID, int rID)
	{
		if ( bl && br )
		{
			// The smaller timestamp is the side pressed earlier, and that side wins.
			if ( mInputTimeStamp[lID] < mInputTimeStamp[rID] )
				return _Num2S(lID);
			else if ( mInputTimeStamp[rID] < mInputTimeStamp[lID] )
				return _Num2S(rID);
		}
		else
		{
			if ( bl )
				return _Num2S(lID);
			else if ( br )
				return _Num2S(rID);
		}
		
		return InnerInputState.None;
	}
}
