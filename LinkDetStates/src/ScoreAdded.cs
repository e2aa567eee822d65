/*
 * Spawns floating score and text popups on screen from object pools. Awake clones rootTemplate as
 * a separate parent for the popups. It also builds passedLabelPools, one pool per
 * Protocol.ScoreType value indexed by its integer, from the matching passedLabel entry. OnAddScore
 * and OnAddFont take a label from a pool, reset its animation, parent it under that root and place
 * it through its UIAnchor as a fraction of the screen. Both add to limLabelCount, which LateUpdate
 * resets, so the number of popups per frame is capped. Clear force-clears the pools and destroys
 * the root.
 */
using UnityEngine;

public class ScoreAdded : MonoBehaviour
{
    public GameObject[] passedLabel;
    protected ssObjectPool[] passedLabelPools;
    public Camera thisCam;
    public GameObject rootTemplate;
    GameObject scoreRoot;
    UIAnchor thisUIAnchor;
    int limLabelCount;
    Transform fontDesTrans;
    public GameObject NewScoreLabel;
    protected ssObjectPool NewScoreLabelPool;
    public UIFont normalScoreFront;
    public UIFont goldScoreFront;
    bool isNO2 = false;
    bool isMainCam = false;
    public bool IsNO2
    {
        get { return isNO2; }
        set { isNO2 = value; }
    }
    public bool IsMainCam
    {
        get { return isMainCam; }
        set { isMainCam = value; }
    }
    public Transform FontDesTrans
    {
        get
        {
            if (fontDesTrans == null)
            {
            }
            return fontDesTrans;
        }
    }

    void Awake()
    {
        scoreRoot = Instantiate(rootTemplate, transform.position, Quaternion.identity) as GameObject;
        // Any non-zero MainCameraID counts as the main camera; IsMainCam then picks the vertical
        // band used for NO2 popups.
        if(ssGame.MainCameraID != 0)
        {
            isMainCam = true;
        }
        else
        {
            isMainCam = false;
        }
        scoreRoot.layer = 8;//为了在小地图渲染不出来

        passedLabelPools = new ssObjectPool[passedLabel.Length];
        for (int i = 0; i < passedLabelPools.Length; i++)
        {
            // An entry left null gives a null pool, and OnAddScore then drops scores of that type.
            if (passedLabel[i] != null)
            {
                passedLabelPools[i] = passedLabel[i].GetComponent<ssObjectPool>().RuntimePool;
            }
        }
        if (NewScoreLabel)
        {
            NewScoreLabelPool = NewScoreLabel.GetComponent<ssObjectPool>().RuntimePool;
        }
    }

    public void Clear()
    {
        if (passedLabelPools != null)
        {
            for (int i = 0; i < passedLabelPools.Length; i++)
            {
                if (passedLabelPools[i] != null)
                {
                    passedLabelPools[i].ForceClear();
                }
                passedLabelPools[i] = null;
            }
            passedLabelPools = null;
        }

        // The root was instantiated in Awake without a parent, so it is not destroyed along with
        // this object and has to be destroyed here.
        NGUITools.Destroy(scoreRoot);
    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so limLabelCount counts the popups
        // requested within one frame.
        limLabelCount = 0;
    }

	void ProcessRacer20011(GameObject obj)
	{
		if (obj)
		{
			UILabel label = obj.GetComponent<UILabel>();
			if (label)
			{
				// The gold font is used only while the award-level state is on and the current
				// racer id is 20011. The font is assigned only when it differs from the current
				// one.
				bool bChange = (AwardLevelMgr.bInAwardLevelState && (ssPlayerInfo.CurRacerID == 20011));
				if (bChange)
				{
					if (label.font != goldScoreFront)
						label.font = goldScoreFront;
				}
				else
				{
					if (label.font != normalScoreFront)
						label.font = normalScoreFront;
				}
			}
		}
	}
    public void OnAddScore(Protocol.ScoreType scoreType, int addScore, Vector3 scrPos, int iMaxScoreShow = 1)
    {
        // IR mode returns before the counter is touched, so these calls don't use up the frame's
        // cap.
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
            return;

        // A call over the cap, or with a type index past passedLabel, still increments
        // limLabelCount below. With iMaxScoreShow 1, the first call in a frame shows a popup and
        // later calls in that frame are skipped.
        if (limLabelCount < iMaxScoreShow && (int)scoreType < passedLabel.Length)
        {
            ssObjectPool pool = passedLabelPools[(int)scoreType];
            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS) && scoreType == Protocol.ScoreType.ST_PASS)
            {
                pool = NewScoreLabelPool;
            }
            //屏蔽显示小圈圈积分
            if (scoreType == Protocol.ScoreType.ST_HIT_LITTLESTORAGE)
            {
                pool = null;
            }
            if (ssGameWorld.Instance && ssGameWorld.Instance.IsInRelayMode && scoreType == Protocol.ScoreType.ST_ASSIST)
            {
                pool = null;
            }
            // Dropped types return here without incrementing the counter.
            if (pool == null) return;

            GameObject scoreLabelTmp = pool.Alloc();
			ProcessRacer20011(scoreLabelTmp);

            if (!scoreLabelTmp) return;

            scoreLabelTmp.transform.position = ssUtil.ZeroVect + new Vector3(0, 1000, 0);
            scoreLabelTmp.transform.rotation = scoreRoot.transform.rotation;
            scoreLabelTmp.GetComponent<LabelScoreAnim>().Reset();
            UILabel scoreLabel = scoreLabelTmp.GetComponent<UILabel>();

            Vector2 orignalOffset = new Vector2(0,0);//原点坐标

            //原点坐标位置设置
            if (IsNO2)
            {
                // For NO2 popups, y is twice the distance between the point's screen-height
                // fraction and a random band centre: 0.45–0.52 for the main camera, 0.3–0.38
                // otherwise. For example, a y fraction of 0.5 and a draw of 0.48 give 0.04.
                if (IsMainCam)
                    orignalOffset = new Vector2(scrPos.x / Screen.width, Mathf.Abs(scrPos.y / Screen.height - Random.Range(0.45f, 0.52f)) * 2);
                else
                    orignalOffset = new Vector2(scrPos.x / Screen.width, Mathf.Abs(scrPos.y / Screen.height - Random.Range(0.3f, 0.38f)) * 2);
            }
            else
            {
                // Other types sit 0.15 of the screen height below the point. Halo-by-buff scores
                // also jitter x by up to ±0.1 of the width, and Abs folds negative results back.
                if (scoreType == Protocol.ScoreType.ST_HALO_BY_BUFF)
                    orignalOffset = new Vector2(Mathf.Abs(scrPos.x / Screen.width + Random.Range(-0.1f, 0.1f)), scrPos.y / Screen.height - 0.15f);
                else if (IsMainCam)
                    orignalOffset = new Vector2(scrPos.x / Screen.width, scrPos.y / Screen.height - 0.15f);
                else
                    orignalOffset = new Vector2(scrPos.x / Screen.width, scrPos.y / Screen.height - 0.15f);
                
            }

            scoreLabelTmp.transform.parent = scoreRoot.transform;
            thisUIAnchor = scoreLabelTmp.GetComponent<UIAnchor>();
            thisUIAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
            if (scoreType == Protocol.ScoreType.ST_CONTINUOUS)
            {
                // Continuous scores are lifted 0.15 of the screen height above the computed
                // offset.
                thisUIAnchor.relativeOffset = orignalOffset + new Vector2(0, 0.15f);
            }
            else
            {
                thisUIAnchor.relativeOffset = orignalOffset;
            }
            if (scoreType == Protocol.ScoreType.ST_HALO_BY_BUFF)
                scoreLabel.text = "+" + addScore.ToString();
            else
                scoreLabel.text = addScore.ToString();
            // Halo-by-buff popups stay white. Other scores get the highlight colour while
            // EBT_COMBO_CRAZYPASS or EBT_RacerOilComsumeReduce is active.
            if (scoreType != Protocol.ScoreType.ST_HALO_BY_BUFF &&
                (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS)||
                    ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerOilComsumeReduce)
                    ))
                scoreLabel.color = new Color(1.0f, 0.6353f, 0f);
            else
                scoreLabel.color = new Color(1.0f, 1.0f, 1f);
        }
        limLabelCount++;
    }
    public void OnAddFont(Protocol.ScoreType scoreType, string str, Vector3 scrPos)
    {
        // The cap of one popup per frame is shared with OnAddScore. scoreType must be a valid
        // index into passedLabelPools, because it is not range-checked here.
        if (limLabelCount < 1)
        {
            ssObjectPool pool = passedLabelPools[(int)scoreType];
            if (pool == null) return;
            
            GameObject scoreLabelTmp = pool.Alloc();
            if (!scoreLabelTmp) return;

			ProcessRacer20011(scoreLabelTmp);

            scoreLabelTmp.transform.position = ssUtil.ZeroVect + new Vector3(0, 1000, 0);
            scoreLabelTmp.transform.rotation = scoreRoot.transform.rotation;
            FontLabelAnim fontLabelAnim = scoreLabelTmp.GetComponent<FontLabelAnim>();
            fontLabelAnim.Reset();
            UILabel scoreLabel = scoreLabelTmp.GetComponent<UILabel>();

            scoreLabel.text = str;
            
            // The end point is the FontDesTrans position projected through ssGame.UICamera and
            // converted to screen fractions, like the start point.
            Vector3 pos = ssGame.UICamera.WorldToScreenPoint(FontDesTrans.position);
            Vector2 endOffset = new Vector2(pos.x / Screen.width, pos.y / Screen.height);
            Vector2 orignalOffset = new Vector2(scrPos.x / Screen.width, scrPos.y / Screen.height);

            scoreLabelTmp.transform.parent = scoreRoot.transform;
            thisUIAnchor = scoreLabelTmp.GetComponent<UIAnchor>();
            thisUIAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
            thisUIAnchor.relativeOffset = orignalOffset;
            // FontLabelAnim receives both fractions, while the anchor starts at the source point.
            fontLabelAnim.StartOffset = orignalOffset;
            fontLabelAnim.EndOffset = endOffset; 
        }
        limLabelCount++;
    }
}
