/*
 * Animates one pooled popup over its lifetime. Each LateUpdate evaluates the curves against the
 * time since Reset to get scale, screen offset and alpha. It anchors the popup relative to the
 * followed vehicle's screen position and recycles it to its own pool once lifeTime has passed.
 * BufferAdded calls Reset on each allocation. OnEnable schedules EffectMessage, which writes the
 * combo count and turns on the effect roots.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System;

public class BufferSpriteAnim : MonoBehaviour
{
	/// <summary>
	/// How long is the animation going to last?
	/// </summary>
	public float lifeTime = 5f;
	
	public bool followPlayer = true;
	public AnimationCurve chaNumAlpha;
	public AnimationCurve chaBufferAlpha;
	public AnimationCurve scaleStrength;
	public AnimationCurve offsetX;
	public AnimationCurve offsetY;
	private UILabel chaNumLabel = null;
	private UISprite chaBufferLabel = null;
	protected Vector2 originalOffset = new Vector2(0f,0f);
	protected Vector3 originalScale;
	protected int carLevelNum;
	protected ssGameWorld gameWorld;
	/// <summary>
	/// Follows CustomTransform when one is set, and the player vehicle otherwise.
	/// </summary>
	protected virtual Transform vehicleTrans {
		get {
			return CustomTransform ? CustomTransform : ssPlayerVehicle.Instance.selfTransform;
		}
	 }
	protected Transform bufferTrans;
	protected float lastTime;
	protected float lastFrameTime;
	
	protected UISprite mSprite;    
	protected UIAnchor newUIAnchor;
	
	public bool hasEffect = false;
	public GameObject[] ComboEffects;
	public GameObject ComboEffectRoot;
	public GameObject ChaComboCritEffectRoot;

	private bool tutoDismiss = false;

	/// <summary>
	/// Captured in Awake so that Reset can undo lifetime changes made by the tutorial hold or the
	/// combo-accumulate layout.
	/// </summary>
	private float originalLifeTime;
	
	private Transform customTransform = null;

	public Transform CustomTransform
	{
		get { return customTransform; }
		set { customTransform = value; }
	}


	protected virtual void Awake()
	{
		newUIAnchor = GetComponent<UIAnchor>();
		newUIAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
		
		mSprite = GetComponent<UISprite>();

		FindCha();

		bufferTrans = transform;
		originalScale = bufferTrans.localScale;
		originalLifeTime = lifeTime;
		lastTime = Time.time;
		gameWorld = ssGameWorld.Instance;
	}

	private void Start () 
	{
		transform.localPosition += new Vector3 (0, 1000, 0);
	}

	protected virtual void LateUpdate()
	{
		float elapsedTime = Time.time - lastTime;
		
		float scale = scaleStrength.Evaluate(elapsedTime);  
		float offsetXValue = offsetX.Evaluate(elapsedTime);
		float offsetYValue = offsetY.Evaluate(elapsedTime);
		float alpha = chaBufferAlpha.Evaluate(elapsedTime);

		bool showingComboScore = isShowingChaComboCritScore();

		// While the tutorial display is on and the curve alpha is nonzero, alpha is pinned to 1
		// and the lifetime is effectively endless. Once the display ends, lifetime becomes 0.9
		// seconds measured from lastTime, so a popup older than that is recycled in the same
		// frame.
		if(!showingComboScore){
			if (ssGame.TutoChaDisplay && alpha != 0)
			{
				alpha = 1f;
				lifeTime = 999999;
				tutoDismiss = true;   
			}
			else if (tutoDismiss)
			{
				alpha = 0f;
				lifeTime = 0.9f;
				tutoDismiss = false;
			}
		}

		bufferTrans.localScale = scale * originalScale;
		
		if (vehicleTrans == null)
			return;
		
		// Dividing by the screen size gives a normalised anchor offset. For example, a vehicle at
		// (480, 270) on a 960×540 screen, with zero curve offsets, gives (0.5, 0.5).
		Vector3 vehiclePosition = gameWorld.CurCamera.WorldToScreenPoint(vehicleTrans.position);   
		Vector2 selfOffset = new Vector2(vehiclePosition.x/Screen.width + offsetXValue, vehiclePosition.y/Screen.height + offsetYValue);
				
		Vector2 curOffset = originalOffset;
		
		// A zero offset means "not yet captured", so the first frame after Reset stores the
		// current position. An offset of exactly (0, 0) is treated the same way.
		if (originalOffset.sqrMagnitude == 0)
		{
			originalOffset = selfOffset;
			curOffset = originalOffset;
		}
		else
		{
			curOffset = originalOffset + new Vector2(offsetXValue, offsetYValue);
		}
		
		if (newUIAnchor == null)
			return;
			
		// With followPlayer off, the popup stays at the captured point plus the curve offsets;
		// with it on, it tracks the vehicle every frame.
		if (!followPlayer && originalOffset.sqrMagnitude != 0)
		{
			newUIAnchor.relativeOffset = curOffset;
		}
		else
		{
			newUIAnchor.relativeOffset = selfOffset;
		}
					
		// Popups are never recycled while the tutorial display is on. After Recycle, the rest of
		// this frame's updates still run.
		if (Time.time > lastTime + lifeTime) 
		{
			if(ssGame.TutoChaDisplay) return;
			
			ssObjectPool tmpPool = GetComponent<ssObjectPool>();
			
			if (tmpPool != null) 
			{
				tmpPool.Recycle( );
			}
		}


		if(chaNumLabel)
		{
			int chaComboNum = scoreMgr.Combo;
			Color cLor = chaNumLabel.color;
			chaNumLabel.color = new Color(cLor.r, cLor.g, cLor.b, alpha);

			if(!isShowingChaComboCritScore())
			{
				if(ssGameWorld.EnableComboLevel)
				{
					// With combo levels enabled, the popup is halved and the label is sized 50, 60
					// or 70 for combos up to 3, up to 6, and above. Without them, the popup is
					// scaled 0.5, 0.62 or 0.75; for example, a combo of 5 gives the curve scale ×
					// 0.62.
					bufferTrans.localScale *= 0.5f;
					if(chaComboNum <= 3)
					{
						chaNumLabel.transform.localScale = new Vector3(50f, 50f, 1f);
					}
					else if(chaComboNum <= 6)
					{
						chaNumLabel.transform.localScale = new Vector3(60f, 60f, 1f);
					}
					else
					{
						chaNumLabel.transform.localScale = new Vector3(70f, 70f, 1f);
					}
				}
				else
				{
					if(chaComboNum <= 3)
					{
						bufferTrans.localScale *= 0.5f;
					}
					else if(chaComboNum <= 6)
					{
						bufferTrans.localScale *= 0.62f;
					}
					else
					{
						bufferTrans.localScale *= 0.75f;
					}
				}
			}
		}

		if(chaBufferLabel)
		{
			Color cLor = chaBufferLabel.color;
			chaBufferLabel.color = new Color(cLor.r, cLor.g, cLor.b, alpha);
		}

		lastFrameTime = Time.time;
	}
	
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

	
	/// <summary>
	/// Reset the animation.
	/// </summary>
	public virtual void Reset()
	{
		lastTime = Time.time;
		lifeTime = originalLifeTime;
		transform.localScale = originalScale;

		if (mSprite != null)
			mSprite.alpha = 1;

		if (chaNumLabel != null)
			chaNumLabel.alpha = 1;

		if(chaBufferLabel != null)
			chaBufferLabel.alpha = 1;

		transform.localPosition = ssUtil.ZeroVect;
		originalOffset = new Vector2(0f, 0f);
	}

	void OnEnable()
	{
		if(hasEffect && ComboEffectRoot != null && null != ChaComboCritEffectRoot)
		{
			ComboEffectRoot.SetActiveRecursively(false);
			ChaComboCritEffectRoot.SetActiveRecursively(false);
            // The 0.08-second delay leaves time for BufferAdded to switch the crit or multi
            // children on or off before EffectMessage checks them.
            base.Invoke("EffectMessage", 0.08f);
		}
	}
	void EffectMessage()
	{
		int comboNum = 0;
		if(scoreMgr != null)
		{
			comboNum = scoreMgr.Combo;
		}

		if(chaNumLabel){
			chaNumLabel.text = comboNum.ToString();

		}

		// In eye-protect mode the combo text is still set, but no effect root is turned on.
		if( !ssUtil.UseProtectEyeMode() )
		{
			if (ComboEffects.Length > 0 && !isShowingChaComboCritScore())
			{
				ComboEffectRoot.SetActiveRecursively(true);
			}
			else if(isShowingChaComboCritScore())
			{
				ChaComboCritEffectRoot.SetActiveRecursively(true);
			}
		}
	}
	/// <summary>
	/// Matches the child named exactly "ChaNum" and any child whose name contains "ChaBuffer"; if
	/// several children match, the last one wins.
	/// </summary>
	void FindCha()
	{
		Transform chaComTras = this.transform.Find("CommonCha");
		if(null != chaComTras)
		{
			foreach(Transform child in chaComTras){
				if(child.name == "ChaNum"){
					chaNumLabel = child.GetComponent<UILabel>();
				}
				else if(child.name.Contains("ChaBuffer"))
				{
					chaBufferLabel = child.GetComponent<UISprite>();
				}
			}

		}
	}


	/// <summary>
	/// Reads the last digit of the vehicle ID: 0 gives 3, 1 gives 5, 2 gives 7 and anything else
	/// 10. For example, ID 1234 gives 10.
	/// </summary>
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

	/// <summary>
	/// True when either the crit or the multi score child exists and is active; this switches off
	/// the tutorial hold and the combo scaling.
	/// </summary>
	bool isShowingChaComboCritScore()
	{
		var t = this.transform.Find("ChaComboCritScore");
		var tm = this.transform.Find("ChaComboMultiScore");
		bool showing = false;
		if((null != t && t.gameObject.active) || ( null != tm && tm.gameObject.active) )
		{
			showing = true;
		}
		return showing;
	}

}
