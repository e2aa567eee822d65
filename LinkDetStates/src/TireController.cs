/*
 * Runs a cooldown on a UIFilledSprite. Init stores the callbacks and the maximum time and sets the
 * starting fill to full or empty. BeginCD starts counting from a given elapsed time. LateUpdate
 * adds the frame time and reports the elapsed time every frame, then at the maximum stops, fills
 * fully and reports Index. Init must run before BeginCD, since it fetches fillSprite.
 */
using UnityEngine;

public class TireController : MonoBehaviour {

	public delegate void NotifyIntegral( int tireIndex );

	public int Index;

	protected float	mCurCDTime;
	protected bool	mbStartCD = false;

	/// <summary>
	/// Default maximum in seconds; Init replaces it.
	/// </summary>
	protected float			mMaxCDTime = 600.0f;
	protected UIFilledSprite	fillSprite;
	protected NotifyIntegral	delegateNotifyIntegral;

	public delegate void NotifyUpdateCDTime( float time );
	protected NotifyUpdateCDTime	delegateNotifyUpdateCDTime;

	// Use this for initialization
	public void Init (int index, NotifyIntegral delegateFunc, NotifyUpdateCDTime deleUpdateCD, float MaxCDTime, bool bIntegral ) {
		Index = index;
		delegateNotifyIntegral = delegateFunc;
		delegateNotifyUpdateCDTime = deleUpdateCD;
		mMaxCDTime = MaxCDTime;

		fillSprite = GetComponent<UIFilledSprite>();
		if( bIntegral ){
			fillSprite.fillAmount = 1.0f;
		}else{
			fillSprite.fillAmount = 0.0f;
		}
		mCurCDTime = 0;
    }
	
	public void BeginCD( float CurCDTime = 0 ){
		mCurCDTime = CurCDTime;
		mbStartCD = true;
		// The fill is the elapsed fraction, e.g. BeginCD(150) with a 600 s maximum gives 0.25.
		fillSprite.fillAmount = mCurCDTime/mMaxCDTime;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if( mbStartCD ){
			mCurCDTime += Time.deltaTime;
			if( delegateNotifyUpdateCDTime != null ){
				delegateNotifyUpdateCDTime( mCurCDTime );
			}
			fillSprite.fillAmount = mCurCDTime/mMaxCDTime;
			if(mCurCDTime >= mMaxCDTime){
				mbStartCD = false;
				fillSprite.fillAmount = 1.0f;
				if( delegateNotifyIntegral != null ){
					delegateNotifyIntegral( Index );
				}
			}
		}
	}
}
