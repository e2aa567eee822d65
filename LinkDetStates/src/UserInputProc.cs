/*
 * Declares the input module contract and a base component that calls UpdateInput from Update each
 * frame, but only after StartUpdateInput. By default the base reports no input and returns the
 * data that subclasses create and fill.
 */
using UnityEngine;

public interface IInputModule:IModule
{
	void UpdateInput(float deltaTime);
	
	VehicleCtrlInput GetInputData();
	
	void StartUpdateInput();
	
	bool IsNoInput();
}

public class UserInputProc : MonoBaseModule, IInputModule
{
	protected VehicleCtrlInput mInputData;

	protected bool mIsStartUpdate;
	
	public UserInputProc() 
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start clears the flag, so a StartUpdateInput call made before Start runs is undone.
		mIsStartUpdate = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (mIsStartUpdate)
		{
			float deltaTime = Time.deltaTime;
			
			UpdateInput(deltaTime);
		}
	}
	
	public void Release()
	{
		
	}
	
	public void StartUpdateInput()
	{
		mIsStartUpdate = true;
	}
	
	public virtual void UpdateInput(float deltaTime)
	{
		return;
	}
	
	public virtual VehicleCtrlInput GetInputData()
	{
		return mInputData;
	}
	
	public virtual bool IsNoInput()
	{
		return true;
	}
}
