/*
 * Keeps a name-and-portrait label floating over another object's screen position. Until SetTarget
 * supplies the tracked transform, the text and the portrait, Update does nothing. Each frame
 * Update projects the target through the game world's current camera. The first time the target
 * lies in front of the camera within depth 120, the label is revealed. From then on three curves,
 * keyed on time since that reveal, drive its scale and screen offset, and its alpha follows the
 * distance to the player vehicle. The label destroys its own GameObject once the target falls
 * behind the camera.
 */
using UnityEngine;

public class PlayerNPCLabel : MonoBehaviour
{
    public UIAnchor anchor;
    public UILabel nameLabel;
    public UITexture playerIcon;
    public float lifeTime = 5.0f;
    private Texture defaultIcon;
    private bool bHide = true;
    private Transform targetTrans;
    private Transform selfTrans;
    private Vector3 originalScale;

    public AnimationCurve scaleStrength;
    public AnimationCurve offsetX;
    public AnimationCurve offsetY;
    private float lastTime;

    private ssGameWorld gameWorld;

    void Awake()
    {
        // Captured before any SetTarget call, so each new target starts from the prefab's icon
        // before its portrait is requested by uid.
        defaultIcon = playerIcon.mainTexture;
    }

	// Use this for initialization
	void Start ()
    {
        gameWorld = ssGameWorld.Instance;
        selfTrans = transform;
        ShowHide(false);
        // A relative offset of -1 on x puts the anchored label a full screen width to the left
        // until Update places it.
        anchor.relativeOffset = new Vector2(-1, 0);
	}

    public void SetTarget(uint uid, string name, Transform trans)
    {
        targetTrans = trans;
        selfTrans = transform;
        nameLabel.text = name;
        playerIcon.mainTexture = defaultIcon;
        ssNetTextureMgr.Instance.GetPortraitByID(uid, ref playerIcon, true);
        selfTrans.localScale = Vector3.one;
        anchor.uiCamera = ssGameWorld.Instance.uiCamera;
        // Read back after forcing the scale to one, so the curve ratio multiplies a unit scale.
        originalScale = selfTrans.localScale;
    }

    void ShowHide(bool bShow)
    {
        nameLabel.enabled = bShow;
        playerIcon.enabled = bShow;
    }
	
    void SetAlpha(float alpha)
    {
        nameLabel.alpha = alpha;
        playerIcon.alpha = alpha;
    }
    
	// Update is called once per frame
	void Update ()
    {
        if (targetTrans != null)
        {
            float time = (Time.time - lastTime);
            float scaleRatio = scaleStrength.Evaluate(time);
            float curveOffsetX = offsetX.Evaluate(time);
            float curveOffsetY = offsetY.Evaluate(time);

            Vector3 screenPosition = gameWorld.CurCamera.WorldToScreenPoint(targetTrans.position);
            // A depth of 120 or more neither shows nor destroys the label; once revealed, it stays
            // enabled at its last position.
            if (screenPosition.z > 0 && screenPosition.z < 120)
            {
                if (bHide)
                {
                    ShowHide(true);
                    bHide = false;
                    lastTime = Time.time;
                }

                selfTrans.localScale = scaleRatio * originalScale;

                Vector2 pos = new Vector2(screenPosition.x / Screen.width + curveOffsetX, Mathf.Clamp01((screenPosition.y + 5) / Screen.height + curveOffsetY));
                anchor.relativeOffset = pos;

                
                ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
                if (playerVehicle != null)
                {
                    float distanc = (playerVehicle.selfTransform.position - targetTrans.position).magnitude;
                    if (distanc > 60)
                        SetAlpha(1);
                    else
                        SetAlpha(60 / distanc);
                }
            }
            else if(screenPosition.z < 0)
            {
                Destroy(gameObject);
            }
        }

	}
}
