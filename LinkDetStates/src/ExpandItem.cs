/*
 * Drives a panel that slides between In and Out using two named clips on its legacy Animation,
 * with Sliding as the state while a clip runs. Each state change goes through RefreshInput, which
 * turns the collider off while sliding and otherwise refits it to the background sprite. SetState
 * jumps straight to a clip's last frame instead of playing it.
 */
using UnityEngine;
using System.Collections;

public class ExpandItem : MonoBehaviour {
    public UISlicedSprite background;

    public enum SlideState { Out, In, Sliding };

    public string slideOutAni;
    public string slideInAni;
    
    public SlideState currentState = SlideState.In;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SlideOut()
    {
        // Does nothing while any clip is playing, so a slide can't be interrupted or restarted
        // midway; the clip is rewound to its start before it plays.
        if (!string.IsNullOrEmpty(slideOutAni) && !animation.isPlaying)
        {
            currentState = SlideState.Sliding;
            Out.normalizedTime = 0;
            animation.Play(slideOutAni);
            RefreshInput();
        }
    }

    public void SlideIn()
    {
        if (!string.IsNullOrEmpty(slideInAni) && !animation.isPlaying)
        {
            currentState = SlideState.Sliding;
            In.normalizedTime = 0;
            animation.Play(slideInAni);
            RefreshInput();
        }
    }

    public void OnSlideOutDone()
    {
        currentState = SlideState.Out;
        StartCoroutine(refreshInputDelay());

    }

    public void OnSlideInDone()
    {
        currentState = SlideState.In;
        StartCoroutine(refreshInputDelay());
    }

    /// <summary>
    /// Waits until the end of the frame, so the refit measures the background after this frame's
    /// updates.
    /// </summary>
    System.Collections.IEnumerator refreshInputDelay()
    {
        yield return new WaitForEndOfFrame();
        RefreshInput();
    }

    public AnimationState In { get { return animation[slideInAni]; } }
    public AnimationState Out { get { return animation[slideOutAni];} }

    public void SetState(SlideState state)
    {
        if (state != SlideState.Sliding)
        {
            AnimationState anim = null;
            string aniName = slideOutAni;
            if(state == SlideState.In)
            {
                aniName = slideInAni;
            }
            anim = animation[aniName];
            if(anim != null)
            {
                // Sampling at normalizedTime 1 puts the object in the clip's end pose without
                // visible motion.
                anim.normalizedTime = 1;
                animation.Play(aniName);
            }
            currentState = state;
            RefreshInput();
        }
    }

    public void SetStateIn()
    {
        SetState(SlideState.In);
    }

    public void SetStateOut()
    {
        SetState(SlideState.Out);
    }

    public void RefreshInput()
    {
        bool enabled = currentState != SlideState.Sliding;
        collider.enabled = enabled;
        if (enabled)
        {
            CalculateCollider();
        }
    }

    public void CalculateCollider()
    {
        BoxCollider col = collider as BoxCollider;
        if (col != null)
        {
            int depth = NGUITools.CalculateNextDepth(gameObject);
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, background.transform);
            col.isTrigger = true;
            // Pushes the collider toward the camera by a quarter unit per depth step; depth 4
            // moves it 1 unit along -z.
            col.center = b.center + Vector3.back * (depth * 0.25f);
            col.size = new Vector3(b.size.x, b.size.y, 0);
        }
    }
}
