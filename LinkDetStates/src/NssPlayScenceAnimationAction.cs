using UnityEngine;

/// <summary>
/// Scene animation action (a track obstacle bursting): plays the named animation and the object's
/// effects, and runs for AnimationTime seconds, after which the effects stop and it can fire again.
/// </summary>
public class NssPlayScenceAnimationAction : NssSceneAction
{
    private float mTimeLeft;

    public override bool Init(NssActionType nType, NssActionParam actionParam)
    {
        NssScenceAnimationParams p = actionParam as NssScenceAnimationParams;
        // AnimationObject is checked here, so OnStart uses it without a check.
        return base.Init(nType, actionParam) && p != null && p.AnimationObject != null;
    }

    NssScenceAnimationParams AnimParam
    {
        get { return (NssScenceAnimationParams)mParam; }
    }

    protected override bool OnStart()
    {
        GameObject animObject = AnimParam.AnimationObject;
        Animation anim = animObject.GetComponent<Animation>();
        // With no Animation component or no name, nothing is played, but the effects and the timer
        // still start.
        if (anim != null && !string.IsNullOrEmpty(AnimParam.AnimationName))
        {
            anim.Play(AnimParam.AnimationName);
        }
        NssRaceCarAnimEffects effects = animObject.GetComponent<NssRaceCarAnimEffects>();
        if (effects != null)
        {
            effects.PlayEffects(true);
        }
        mTimeLeft = AnimParam.AnimationTime;
        return mTimeLeft > 0f;
    }

    public override void Update(float fDeltaTime)
    {
        if (!mStarted)
        {
            return;
        }
        // Example: AnimationTime 2.0 with 0.5 s steps stops on the fourth update.
        mTimeLeft -= fDeltaTime;
        if (mTimeLeft <= 0f)
        {
            Stop();
        }
    }

    protected override void OnStop()
    {
        // Unity's == null is also true for a destroyed object, so effects are not touched on an
        // obstacle that is already gone.
        if (mParam == null || AnimParam.AnimationObject == null)
        {
            return;
        }
        NssRaceCarAnimEffects effects = AnimParam.AnimationObject.GetComponent<NssRaceCarAnimEffects>();
        if (effects != null)
        {
            effects.PlayEffects(false);
        }
    }
}
