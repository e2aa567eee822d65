/*
 * Shows a tutorial speech bubble under the UI camera and, when it is clicked, hands the player
 * over to a pointing hand. Init stores the hand target, the hand offset and an optional callback,
 * sets the bubble text and anchors the bubble. OnClick later runs the callback at most once,
 * creates the help hand on the target, sets UICamera.TargetCollider to the target's collider, and
 * destroys the bubble.
 */
using UnityEngine;

public class dwHelpGuider : MonoBehaviour
{
    private Transform m_handTarget      = null;
    private Vector2 m_handOffset        = new Vector2();
    public dwTutorialMgr.TutorialCallBack m_callBack = null;

    public void Init(string  talkText, Transform handTarget, Vector2 guildOffset = new Vector2(), Vector2 handOffset = new Vector2(), dwTutorialMgr.TutorialCallBack callBack = null)
    {
        m_handTarget = handTarget;
        m_handOffset = handOffset;

        // Parenting, the 0.8 scale and the label text are applied only when a game and a UI camera
        // exist; the anchor below is set in either case.
        if (null != ssGame.Instance && null != ssGame.UICamera)
        {
            transform.parent        = ssGame.UICamera.transform;
            transform.localRotation = Quaternion.identity;
            transform.localScale    = new Vector3(0.8f, 0.8f, 0.8f);

            Transform labelTrans    = transform.FindChild("Guider/Label");
            if (null != labelTrans)
            {
                UILabel label       = labelTrans.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text      = talkText;
                }
            }
            gameObject.SetActiveRecursively(true);
        }

        UIAnchor anchor             = GetComponent<UIAnchor>();
        anchor.uiCamera             = ssGame.UICamera;
        // The pixel offset is converted to a fraction of the screen, so 96 px on a 960-wide screen
        // gives 0.1.
        anchor.relativeOffset       = new Vector2(guildOffset.x / Screen.width, guildOffset.y / Screen.height);

        // A null callback keeps any callback that was already stored.
        if (null != callBack)
        {
            m_callBack              = callBack;
        }
    }

    public void OnClick()
    {
        // Without a hand target, a click only destroys the bubble and the callback is not run.
        if (null != m_handTarget)
        {
            if (null != m_callBack)
            {
                m_callBack();
                // The callback is cleared after it runs so it cannot run twice.
                m_callBack          = null;
            }

            ssUtil.HelpTips.CreateHelpHand(m_handTarget, m_handOffset.x, m_handOffset.y);
            UICamera.TargetCollider = m_handTarget.collider;
        }
        Destroy(gameObject);
    }
}
