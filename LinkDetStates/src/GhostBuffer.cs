using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ghost mode: the vehicle drives through traffic (ssVehicle ghost state) and its body is drawn
/// with the ghost material until the buffer ends, when the original materials come back. The
/// twinkle plays a glow clip on the animated mesh.
/// </summary>
public class GhostBuffer : BufferItem
{
    public Material ghostMat;

    private Renderer[] mRenderers;
    private Material[][] mOriginalMaterials;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_GHOST; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (!wasActive && BActive && EnableEffect && Target != null)
        {
            Target.SetGhostState(true);
            ApplyGhostMaterial();
        }
    }

    public override void StopEffects()
    {
        if (BActive && EnableEffect && Target != null)
        {
            Target.SetGhostState(false);
            RestoreMaterials();
        }
        base.StopEffects();
    }

    void ApplyGhostMaterial()
    {
        if (ghostMat == null || Target.meshWithAnimTrans == null)
        {
            return;
        }
        mRenderers = Target.meshWithAnimTrans.GetComponentsInChildren<Renderer>();
        mOriginalMaterials = new Material[mRenderers.Length][];
        for (int i = 0; i < mRenderers.Length; ++i)
        {
            Material[] original = mRenderers[i].sharedMaterials;
            mOriginalMaterials[i] = original;
            Material[] ghost = new Material[original.Length];
            for (int j = 0; j < ghost.Length; ++j)
            {
                ghost[j] = ghostMat;
            }
            mRenderers[i].sharedMaterials = ghost;
        }
    }

    void RestoreMaterials()
    {
        if (mRenderers == null)
        {
            return;
        }
        for (int i = 0; i < mRenderers.Length; ++i)
        {
            if (mRenderers[i] != null)
            {
                mRenderers[i].sharedMaterials = mOriginalMaterials[i];
            }
        }
        mRenderers = null;
        mOriginalMaterials = null;
    }

    /// <summary>Adds a clip (under its own name) to the vehicle's animated mesh.</summary>
    public void AddMeshAnimatonClip(AnimationClip clip)
    {
        if (clip == null || Target == null || Target.meshWithAnimTrans == null)
        {
            return;
        }
        Animation anim = Target.meshWithAnimTrans.animation;
        if (anim != null && anim[clip.name] == null)
        {
            anim.AddClip(clip, clip.name);
        }
    }

    /// <summary>Plays the named glow clip on the animated mesh while the ghost is on.</summary>
    public void OnTriggerTwinkle(string animName)
    {
        if (!BActive || Target == null || Target.meshWithAnimTrans == null)
        {
            return;
        }
        Animation anim = Target.meshWithAnimTrans.animation;
        if (anim != null && anim[animName] != null)
        {
            anim.Play(animName);
        }
    }
}
