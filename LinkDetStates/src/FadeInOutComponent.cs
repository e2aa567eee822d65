/*
 * Pops a UI object in and out. Start or Visable(true) scales the object to FadeInScale times its
 * initial scale while fading alpha, then eases it back to that scale. Visable(false) fades alpha
 * out, and when that finishes it deactivates the object and disables the component. The
 * component's enabled flag serves as the visibility state.
 */
using UnityEngine;

public class FadeInOutComponent : MonoBehaviour
{
	public Vector3 FadeInScale = new Vector3(1.1f,1.1f,1.1f);
	public float duration= 0.2f ;
	public float duration1 = 0.15f;
	private Vector3 mScale;
	private bool mInitDone;
	private bool mStarted;
	private Transform tweenTarget;
	
	protected virtual void Start()
	{
		mStarted = true;
		FadeIn();	
	}
	
	/// <summary>
	/// Captures the scale only once, so every later fade returns to the scale seen at the first
	/// fade.
	/// </summary>
	private void Init()
	{
		mInitDone = true;
		if( tweenTarget == null )
		{
			tweenTarget = transform;
		}
		mScale = tweenTarget.localScale;
		
	}
	
	private void OnFadeInMiddleState( UITweener tween )
	{
		
		var tweenScale = TweenScale.Begin(gameObject, duration1, mScale);
		tweenScale.method = UITweener.Method.EaseInOut;
        tweenScale.onFinished = null;
	}
	
	protected void FadeIn()
	{
		if( !mInitDone )
		{
			Init();
		}
		
		// Before Start runs, fades are skipped. Start then performs the first fade in itself.
		if(mStarted)
		{
			// A FadeInScale of one skips the scale pop and leaves only the alpha fade.
			if( FadeInScale != Vector3.one )
			{
				var tweenScale = TweenScale.Begin(gameObject, duration, Vector3.Scale(mScale , FadeInScale) );
				tweenScale.method = UITweener.Method.EaseIn;
				tweenScale.onFinished = OnFadeInMiddleState;
			}
			MultiTweenAlpha playAlpha = MultiTweenAlpha.Begin( gameObject , duration , 1.0f , 0.0f );
			playAlpha.method = UITweener.Method.EaseIn;
		}
	}

    /// <summary>
    /// Stops any running tweens and resets the scale tween's target to the initial scale, so an
    /// interrupted pop does not leave the object enlarged.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (tweenTarget != null)
        {
            var oldScale = tweenTarget.GetComponent<TweenScale>();
            if (oldScale != null)
            {
                oldScale.onFinished = null;
                oldScale.scale = mScale;
                oldScale.enabled = false;
            }

            var oldMulti = tweenTarget.GetComponent<MultiTweenAlpha>();
            if (oldMulti != null)
            {
                oldMulti.enabled = false;
            }
        }
    }

    private void OnFadeOutState(UITweener tween)
    {
		// 强制执行一次OnDisable方法。
		gameObject.active = true;
		gameObject.SetActiveRecursively(false);
        gameObject.active = false;

        enabled = false;
    }

	protected void FadeOut()
	{
		if( !mInitDone )
		{
			Init();
		}
		if(mStarted)
		{
			MultiTweenAlpha playAlpha = MultiTweenAlpha.Begin( gameObject , duration , 0.0f , -1.0f);
			playAlpha.method = UITweener.Method.EaseOut;
            playAlpha.onFinished = OnFadeOutState;
		}
	}
	
	public virtual void Visable( bool flag )
	{
		// Calling again with the current state does nothing.
		var preState = enabled;
		if( flag && !preState )
		{
			gameObject.SetActiveRecursively(true);
			enabled = true;
			FadeIn();
		}
		else if( !flag && preState )
		{
			FadeOut();
		}
	}
}
