/*
 * Splits the road's total width into equal lanes and numbers them with signed IDs around the
 * centre line, so lateral offsets, lane IDs and zero-based indices convert into each other. Init
 * derives the lane width, ID range and borders and runs from Awake; the conversions depend on
 * those fields. In the editor, gizmos snap the object to the first track curve point and draw the
 * road's cross-section there, with a marker at each lane centre.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
using System;
using System.Diagnostics;

//轨道编辑器-道路布局
//支持奇偶数的车道配置

public class NssTrackLaneParams : MonoBehaviour
{
    /// <summary>
    /// 赛道宽度
    /// </summary>
    [HideInInspector]
    public float _TotalRoadWidth = 30;//赛道总宽度

    /// <summary>
    /// 赛道的车道数1.道的宽度j均i分 2.L到R变化赛道 3.L到R是等间隔变化
    /// </summary>
    [HideInInspector]
    public int _TotalLanesNum = 6;


    private bool m_bIsSingle = false;//是否是奇数
    [HideInInspector]
    public float LaneWidth = 0;
    [HideInInspector]
    public int MinLaneID = 0; //最小的Lane ID
    [HideInInspector]
    public int MaxLaneID = 0; //最大的LaneID
    [HideInInspector]
    public float LeftBoarder = 0;//赛道的左右宽度
    [HideInInspector]
    public float RightBoarder = 0;
    public void Init()
    {
        // Example: a width of 30 over 6 lanes gives 5.
        LaneWidth = (float)this._TotalRoadWidth / (float)this._TotalLanesNum;

        m_bIsSingle = (_TotalLanesNum % 2 == 0) ? false : true;
        if (m_bIsSingle == true)
        {

            //以中线为基准【0】，左边为-，右边为+
            //如果3车道，面向正前方,后面叫 2，左边-1，中间的 0，右边+1，中间是单数
            //如果4道，分割线局中，以中线为基准，左边-2 -1，右边 1 2，分割线两边是偶数
            MinLaneID = -_TotalLanesNum / 2;
            // The minus applies first, then integer division truncates toward zero, so 3 lanes
            // give IDs -1 to 1.
            MaxLaneID = _TotalLanesNum / 2;
        }
        else
        {
            // An even count of 6 gives IDs -3 to 2, six lanes with one extra on the negative side.
            MinLaneID = -(_TotalLanesNum / 2);
            MaxLaneID = _TotalLanesNum / 2 - 1;

        }
        LeftBoarder = -this._TotalRoadWidth / 2.0f;
        RightBoarder = this._TotalRoadWidth / 2.0f;

        
    }
    void Awake()
    {
        Init();
    }

    public float LaneID2Offset(int index)
    {
        float id = (float)index;
        if (m_bIsSingle == true)
        {
            return LaneWidth * id;
        }
        else
        {
            // Even counts shift by half a lane, so with width 5 and IDs -3 to 2 the centres run
            // from -12.5 to 12.5, symmetric about the centre line.
            return LaneWidth * (id + 0.5f);
        }
    }

    /// <summary>
    /// Inverse of LaneID2Offset, rounded to the nearest ID (halfway values round to even) and not
    /// clamped to the ID range. With width 5 and an even count, an offset of 7 gives (7 - 2.5) / 5
    /// = 0.9, so 1; an offset of 30 gives 5, past MaxLaneID.
    /// </summary>
    public int Offset2LaneID(float offset)
    {
        float fId = 0;
        if (m_bIsSingle == true)
        {
            fId = offset / LaneWidth;
        }
        else
        {
            fId = (offset - 0.5f * LaneWidth) / LaneWidth;
        }
        return Mathf.RoundToInt(fId);
    }
    /// <summary>
    /// LaneID是按照 0,左-，右+ 来，index是0到n
    /// </summary>
    /// <param name="laneID"></param>
    /// <returns></returns>
    public int LaneID2Index(int laneID)
    {
        // With MinLaneID -3, ID -3 maps to index 0 and ID 2 to index 5; Index2LaneID undoes this.
        return laneID - MinLaneID;
    }
    public int Index2LaneID(int index)
    {
        return index + MinLaneID;
    }
    void Update()
    {
    }

    private UnityEngine.Object GetTrackCurveObj()
    {
        UnityEngine.Object curveObj = GameObject.Find("TrackObject").GetComponent<NssTrackCurveObj>().TrackCurveObj;
       
        return curveObj;
    }

    void OnDrawGizmos()
    {
        if (GetTrackCurveObj() != null)
        {
            NssCurveData_V00 _curveData = GetTrackCurveObj() as NssCurveData_V00;

            // Only the first two points are read; they give the road's forward direction at its
            // start.
            if (_curveData != null && _curveData.CurvePoints != null && _curveData.CurvePoints.Length > 2) 
            {
               
                Vector3 _curvePointFront = _curveData.CurvePoints[0];
                Vector3 _curvePointNext = _curveData.CurvePoints[1];

                Vector3 _forward = Vector3.Normalize((_curvePointNext - _curvePointFront));
                Vector3 _sliding = Vector3.Cross(Vector3.up, _forward);

                Color _oldColor = NssTools.BeginGizmoseColor(Color.red);


                transform.position = _curvePointFront;
                Gizmos.DrawLine(_curvePointFront + _sliding * LeftBoarder, _curvePointFront + _sliding * RightBoarder);

                // Markers use LaneID2Offset and the ID range and borders from Init, so they show
                // lanes only once Init has run.
                for (int i = MinLaneID; i <= MaxLaneID; ++i)
                {
                    Gizmos.DrawSphere(_curvePointFront + _sliding * LaneID2Offset(i), 0.2f);
                }

                NssTools.EndGizmoseColor(_oldColor);
            }
        }
    }
}
