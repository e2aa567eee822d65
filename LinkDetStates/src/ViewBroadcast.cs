/*
 * Scrolls queued broadcast text leftward across one label, one message at a time. SetMessage
 * queues a message and wakes the object. While no message is current and the game is not in game
 * mode, Update takes the next message, sets the label text, works out where the pass ends and
 * places the label at its start. Each time the label passes that end, ResetMsgPosition restarts it
 * until the message's Loop count runs out. SetVisibleState hides the object and remembers whether
 * it was active, so showing it again restores that state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ViewBroadcast : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; until then SetVisibleState does nothing.
    /// </summary>
    public static ViewBroadcast s_instance = null;
    public UILabel BroadcastLabel;
    protected bool mVisibleState = true;
    protected bool mPreVisible = false;
    private Queue<MsgInfo> mMsgQueue = new Queue<MsgInfo>();
    /// <summary>
    /// Set in Awake to 100 units per second and subtracted each frame, so text moves toward smaller
    /// x.
    /// </summary>
    private Vector3 mScrllSpeed;
    private MsgInfo mCurrentMsgInfo = null;
    private ssGame mySSGame = null;
    /// <summary>
    /// Label x at which the current pass is over; recomputed for each new message.
    /// </summary>
    private float m_fEndX;

    /// <summary>
    /// The end x is this value minus the text width, so longer text travels further before a pass
    /// ends.
    /// </summary>
    public float m_fDisappearX;

    #region UnityFunc
    public void Awake() {
        s_instance = this;
        mScrllSpeed = new Vector3(100, 0, 0);
    }
    #endregion

    #region Interface
    public static ViewBroadcast Instance {
        get {
            return s_instance;
        }
    }

    private ssGame SSGame {
        get {
            if (mySSGame == null) {
                mySSGame = ssGame.Instance;
            }
            return mySSGame;
        }
    }

    public void SetMessage(int loop,string msg) {
        mMsgQueue.Enqueue(new MsgInfo(loop,msg));
        // While hidden, the message stays queued and the object is not woken.
        if (mVisibleState) {
            gameObject.SetActiveRecursively(true);
        }
    }
        
    public static void SetVisibleState(bool bShow) {
        if (s_instance == null) {
            return;
        }
        s_instance.mVisibleState = bShow;
        if (s_instance.mVisibleState == false) {
            // Records whether the view was showing, so that showing it again does not reactivate a
            // view that was idle.
            s_instance.mPreVisible = s_instance.gameObject.active;
            if (s_instance.mPreVisible) {
                s_instance.gameObject.SetActiveRecursively(false);
            }
        } else {
            if (s_instance.mPreVisible && s_instance.gameObject.active==false) {
                s_instance.gameObject.SetActiveRecursively(true);
            }
        }
    }

    public void ClearMsg() {
        mVisibleState = true;
        mMsgQueue.Clear();
        gameObject.SetActiveRecursively(false);
    }

    void Update() {
        if (mCurrentMsgInfo == null) {
            // During game mode, queued messages wait and the object is switched off instead.
            if (mMsgQueue.Count>0&&!SSGame.InGameMode) {
                mCurrentMsgInfo = mMsgQueue.Dequeue();
                if (BroadcastLabel != null) {
                    BroadcastLabel.text = mCurrentMsgInfo.Msg;
                    _CalcEndXPos(ref m_fEndX, BroadcastLabel);

                    ResetMsgPosition();
                }
            } else {
                gameObject.SetActiveRecursively(false);
            }
        }
        // The label keeps moving even when no message is current.
        BroadcastLabel.transform.localPosition -= mScrllSpeed * Time.deltaTime;
        if (BroadcastLabel.transform.localPosition.x < m_fEndX && mCurrentMsgInfo!=null) {
            ResetMsgPosition();
        }
    }

    private void _CalcEndXPos(ref float fEndX, UILabel uiLabel) {
        float fWidth = MenuFeedBack.CalcVCFontWidth(uiLabel);
        float fUnityWidth = fWidth * MenuFeedBack.FontWidthToUnityWidth();

        // For example, with m_fDisappearX at -600 and a text width of 400 units, the pass ends at
        // x -1000.
        fEndX = m_fDisappearX - fUnityWidth;
    }

    private void ResetMsgPosition() {
        // Loop counts the passes still allowed: with Loop 2, the label scrolls twice before the
        // message is dropped. With Loop 0, it is dropped at once without a pass.
        if (mCurrentMsgInfo.Loop <= 0) {
            mCurrentMsgInfo = null;
        } else {
            BroadcastLabel.transform.localPosition = new Vector3(1100.0f, 0.0f, -2.0f);
            mCurrentMsgInfo.Loop--;
        }
    }

    private class MsgInfo {
        public int Loop;
        public string Msg;

        public MsgInfo(int loop, string msg) {
            Loop = loop;
            Msg = msg;
        }
    }
    #endregion
}
