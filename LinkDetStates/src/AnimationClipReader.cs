/*
 * Decodes a packed binary animation format into Unity AnimationClips. LoadClipsPosition maps clip
 * names to stream offsets. LoadClipPath turns a bone table into slash-separated node paths.
 * LoadClip reads one clip at a given offset using that path list. Inside a clip, a shared table of
 * key times is read first. Then one BoneKeyFrame per animated node reads up to four curve groups
 * (rotation, position, scale, UV offset) and writes them into the clip with SetCurve. Node numbers
 * in the stream are 1-based indexes into the path list.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Holds the curves for one node of one clip. A curve array is null when its group had no keys, and
/// SetClip skips null groups.
/// </summary>
public class BoneKeyFrame
{
    /// <summary>
    /// 1-based node number from the stream; LoadClip sets path from pathList[node - 1].
    /// </summary>
    public byte node;
    public string path = string.Empty;
    /// <summary>
    /// Four curves in x, y, z, w order, bound to m_LocalRotation by SetClip.
    /// </summary>
    private AnimationCurve[] rotate;
    /// <summary>
    /// Three curves bound to m_LocalPosition; this is not the component's Transform.
    /// </summary>
    private AnimationCurve[] transform;
    private AnimationCurve[] scale;
    /// <summary>
    /// Two curves bound to the material's _MainTex offset x and y.
    /// </summary>
    private AnimationCurve[] uv;

    /// <summary>
    /// Reads one channel's key. First comes an int16 in-tangent divided by 100, then an int16
    /// out-tangent only when the key is flagged for two tangents; otherwise the out-tangent copies
    /// the in-tangent. The value comes last. For example, raw tangent 250 gives 2.5, and an int16
    /// value of 1500 with scale 1000 gives 1.5. The key's time is left for the caller to fill.
    /// </summary>
    private Keyframe Read(ref BinaryReader br, bool hasTwoTagent, float scaleFactor, AnimationCureValueType type)
    {
        Keyframe frame = new Keyframe();

        frame.inTangent = br.ReadInt16() / 100.0f;
        if (hasTwoTagent)
        {
            frame.outTangent = br.ReadInt16() / 100.0f;
        }
        else
        {
            frame.outTangent = frame.inTangent;
        }
        frame.tangentMode = 0;

        if (type == AnimationCureValueType.int16)
        {
            frame.value = br.ReadInt16() / scaleFactor;
        }
        else
        {
            // Any type value other than int16 reads a 4-byte float.
            frame.value = br.ReadSingle();
        }

        return frame;
    }

    private ushort DecodeTimeInx(ushort timeInx)
    {
        //清除掉切线判断的那bit
        return (ushort)(timeInx & 0x7fff);
    }

    private bool HasTwoTagent(ushort timeInx)
    {
        //最高位为1则有双切线
        return ((timeInx & 0x8000) != 0);
    }

    /// <summary>
    /// Reads the node byte and then the four groups in a fixed order: rotation, position, scale,
    /// UV. The groups carry no tags, so this order is the only thing that tells them apart in the
    /// stream.
    /// </summary>
    public void Read(ref BinaryReader br, float[] timeValues, WrapMode preMode, WrapMode postMode)
    {
        node = br.ReadByte();

        rotate = ReadAnimationCurveArray(ref br, 4, 1000.0f, timeValues, preMode, postMode);
        transform = ReadAnimationCurveArray(ref br, 3, 1000.0f, timeValues, preMode, postMode);
        scale = ReadAnimationCurveArray(ref br, 3, 1000.0f, timeValues, preMode, postMode);
        uv = ReadAnimationCurveArray(ref br, 2, 1000.0f, timeValues, preMode, postMode);
    }

    /// <summary>
    /// Reads an int32 key count; zero or less returns null without reading further. Otherwise it
    /// reads one value-type byte shared by all keys. Then, for each key, it reads a time index
    /// followed by one channel record per curve, so channels are interleaved key by key. With 3
    /// curves and 2 keys the layout is time0, x0, y0, z0, time1, x1, y1, z1. Every returned curve
    /// gets the same key times and the given wrap modes.
    /// </summary>
    public AnimationCurve[] ReadAnimationCurveArray(ref BinaryReader br, int curveDataCount, float scaleFactor, float[] timeValues, WrapMode preMode, WrapMode postMode)
    {
        int keyCount = br.ReadInt32();
        if (keyCount > 0)
        {
            AnimationCureValueType type = (AnimationCureValueType)br.ReadByte();

            Keyframe[][] keys = new Keyframe[curveDataCount][];
            for (int i = 0; i < curveDataCount; ++i)
            {
                keys[i] = new Keyframe[keyCount];
            }

            for (int i = 0; i < keyCount; ++i)
            {
                // The top bit flags two tangents and the low 15 bits index timeValues, so 0x8003
                // means two tangents at timeValues[3]. An index past the table throws
                // IndexOutOfRangeException.
                ushort timeInx = br.ReadUInt16();

                bool hasTwoTagent = HasTwoTagent(timeInx);
                if (hasTwoTagent)
                {
                    timeInx = DecodeTimeInx(timeInx);
                }

                float time = timeValues[timeInx];

                for (int j = 0; j < curveDataCount; ++j)
                {
                    keys[j][i] = Read(ref br, hasTwoTagent, 1000.0f, type);
                    keys[j][i].time = time;
                }
            }

            AnimationCurve[] curves = new AnimationCurve[curveDataCount];
            for (int i = 0; i < curveDataCount; ++i)
            {
                curves[i] = new AnimationCurve();
                curves[i].keys = keys[i];
                curves[i].postWrapMode = postMode;
                curves[i].preWrapMode = preMode;
            }

            return curves;
        }
        return null;
    }

    /// <summary>
    /// Maps a curve index to a Transform property name. SetClip only passes 0 to 2, so the warning
    /// branch is reached only for other callers.
    /// </summary>
    private string GetLocationString(int i)
    {
        switch (i)
        {
            case 0:
                return "m_LocalPosition.x";
            case 1:
                return "m_LocalPosition.y";
            case 2:
                return "m_LocalPosition.z";
            default:
                ssLogger.LogWarning("Unknown location string");
                return string.Empty;
        }
    }

    private string GetRotateString(int i)
    {
        switch (i)
        {
            case 0:
                return "m_LocalRotation.x";
            case 1:
                return "m_LocalRotation.y";
            case 2:
                return "m_LocalRotation.z";
            case 3:
                return "m_LocalRotation.w";
            default:
                ssLogger.LogWarning("Unknown rotation string");
                return string.Empty;
        }
    }

    private string GetScaleString(int i)
    {
        switch (i)
        {
            case 0:
                return "m_LocalScale.x";
            case 1:
                return "m_LocalScale.y";
            case 2:
                return "m_LocalScale.z";
            default:
                ssLogger.LogWarning("Unknown scale string");
                return string.Empty;
        }
    }

    /// <summary>
    /// Unlike the other name helpers, an unknown index returns empty without a warning.
    /// </summary>
    private string GetUVString(int i)
    {
        switch (i)
        {
            case 0:
                return "_MainTex.offset.x";
            case 1:
                return "_MainTex.offset.y";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Adds the curves of each non-null group to the clip under this node's path, which is relative
    /// to the animated root. Position is added first, then rotation, scale and UV.
    /// </summary>
    public void SetClip(ref AnimationClip clip)
    {
        if (transform != null)
        {
            for (int i = 0; i < 3; ++i)
            {
                clip.SetCurve(path, typeof(Transform), GetLocationString(i), transform[i]);
            }
        }
        if (rotate != null)
        {
            for (int i = 0; i < 4; ++i)
            {
                clip.SetCurve(path, typeof(Transform), GetRotateString(i), rotate[i]);
            }
        }
        if (scale != null)
        {
            for (int i = 0; i < 3; ++i)
            {
                clip.SetCurve(path, typeof(Transform), GetScaleString(i), scale[i]);
            }
        }
        if (uv != null)
        {
            for (int i = 0; i < 2; ++i)
            {
                clip.SetCurve(path, typeof(Material), GetUVString(i), uv[i]);
            }
        }
    }

}

/// <summary>
/// One bone table entry: its name and its parent's 1-based node number, where 0 marks a root.
/// </summary>
public class BoneInfo
{
    public string bone = string.Empty;
    public byte parentInx = 0;
}

public class AnimationClipReader
{
    /// <summary>
    /// Builds the path by recursing up the parents until one has parent number 0. For example, node
    /// 3 "hand" with parent 2 "arm", whose parent is 0, gives "arm/hand". A missing node or parent
    /// logs a warning and returns empty at that level of the recursion.
    /// </summary>
    private static string GetPath(byte nodeInx, Dictionary<byte, BoneInfo> bonesMap)
    {
        if (!bonesMap.ContainsKey(nodeInx))
        {
            ssLogger.LogWarning("can not find node:" + nodeInx);
            return string.Empty;
        }

        string bone = bonesMap[nodeInx].bone;
        if (bonesMap[nodeInx].parentInx == 0)  //the root node
        {
            return bone;
        }

        if (!bonesMap.ContainsKey( bonesMap[nodeInx].parentInx ))
        {
            ssLogger.LogWarning("can not find parent node:" + bonesMap[nodeInx].parentInx + " node inx:" + nodeInx);
            return string.Empty;
        }

        bone = GetPath(bonesMap[nodeInx].parentInx, bonesMap) + '/' + bone;
        return bone;
    }


    /// <summary>
    /// Reads the clip table from the start of the stream: a count byte, then per clip a
    /// length-prefixed BinaryReader string and an int64 offset. For duplicate names the first
    /// offset is kept. Returns the stream position just past the table.
    /// </summary>
    public static long LoadClipsPosition(Dictionary<string, long> clipPositionMap, byte[] animStream)  
    {
        MemoryStream ms = new MemoryStream(animStream);
        BinaryReader br = new BinaryReader(ms);

        byte clipCount = br.ReadByte();
        for (byte c = 0; c < clipCount;++c)
        {
            string clipName = br.ReadString();
            long streamPosition = br.ReadInt64();

            if (!clipPositionMap.ContainsKey(clipName))
            {
                clipPositionMap.Add(clipName, streamPosition);
            }
        }

        return br.BaseStream.Position;
    }

    /// <summary>
    /// Reads the bone table at streamPosition: a count byte, then each bone's name and parent
    /// number. Bones are numbered from 1 in read order. Each path is built as soon as its bone is
    /// added, so a parent must come before its children or the parent lookup warns. With an empty
    /// pathList, node n lands at index n - 1, which is how LoadClip looks it up.
    /// </summary>
    public static long LoadClipPath(List<string>pathList, byte[] animStream, long streamPosition)
    {
        MemoryStream ms = new MemoryStream(animStream);
        BinaryReader br = new BinaryReader(ms);

        br.BaseStream.Position = streamPosition;

        Dictionary<byte, BoneInfo> currentResidules = new Dictionary<byte, BoneInfo>();
        byte currentNodeInx = 1;

        byte bonesCount = br.ReadByte();

        for (byte bonesIdx = 0; bonesIdx < bonesCount; ++bonesIdx)
        {
            BoneInfo boneInfo = new BoneInfo();

            boneInfo.bone = br.ReadString();
            boneInfo.parentInx = br.ReadByte();

            currentResidules.Add(currentNodeInx, boneInfo);

            pathList.Add(GetPath(currentNodeInx, currentResidules));
            currentNodeInx++;
        }
        currentResidules.Clear();

        return br.BaseStream.Position;
    }

    public static AnimationClip LoadClip(byte[] animStream, long streamPosition, List<string> pathList) 
    {
        MemoryStream ms = new MemoryStream(animStream);
        BinaryReader br = new BinaryReader(ms);

        // Clip layout from here: time table, record count, pre and post wrap bytes, node records,
        // events, clip wrap mode, then two vectors of three floats for the bounds.
        br.BaseStream.Position = streamPosition;
        //read time values in the anim file
        ushort timeValuesCnt = br.ReadUInt16();
        float[] timeValues = new float[timeValuesCnt];
        for (int i = 0; i < timeValuesCnt; ++i)
        {
            timeValues[i] = br.ReadSingle();
        }

        // Number of BoneKeyFrame records that follow.
        uint lengthFrame = br.ReadUInt32();
        WrapMode preMode = (WrapMode)br.ReadByte();
        WrapMode postMode = (WrapMode)br.ReadByte();

        Dictionary<string, BoneKeyFrame> keyFrames = new Dictionary<string, BoneKeyFrame>();
        for (ulong l = 0; l < lengthFrame;++l )
        {
            BoneKeyFrame frame = new BoneKeyFrame();
            frame.Read(ref br, timeValues, preMode, postMode);
            // Node n selects pathList[n - 1]; a node past the end of the list logs a warning and
            // abandons the whole clip with null.
            if (frame.node - 1 >= pathList.Count)
            {
                ssLogger.LogWarning("error node:" + frame.node );
                return null;
            }
            frame.path = pathList[frame.node - 1];
            // Keyed by path, so two records resolving to the same path make Add throw
            // ArgumentException.
            keyFrames.Add(frame.path, frame);
        }

        AnimationClip animationClip = new AnimationClip();
        foreach (var kv in keyFrames)
        {
            kv.Value.SetClip(ref animationClip);
        }

        //read events
        byte eventCount = br.ReadByte();
        // Each event is read as float parameter, function name, int parameter, message options,
        // string parameter and time, in that order. No object reference is stored in the format.
        for (byte i = 0; i < eventCount; ++i)
        {
            AnimationEvent evt = new AnimationEvent();
            evt.floatParameter = br.ReadSingle();
            evt.functionName = br.ReadString();
            evt.intParameter = br.ReadInt32();
            evt.messageOptions = (SendMessageOptions)br.ReadInt32();
            evt.objectReferenceParameter = null;
            evt.stringParameter = br.ReadString();
            evt.time = br.ReadSingle();
            animationClip.AddEvent(evt);
        }

        // The clip-level wrap mode is an int32, unlike the byte-sized pre and post modes applied
        // to the curves.
        int wrapMode = br.ReadInt32();
        animationClip.wrapMode = (WrapMode)wrapMode;
        Vector3 center = Vector3.zero;
        center.x = br.ReadSingle();
        center.y = br.ReadSingle();
        center.z = br.ReadSingle();
   
        Vector3 extents = Vector3.zero;
        extents.x = br.ReadSingle();
        extents.y = br.ReadSingle();
        extents.z = br.ReadSingle();
        animationClip.localBounds = new Bounds(center, extents);

        br.Close();
        ms.Close();

        return animationClip;
    }
  
}
