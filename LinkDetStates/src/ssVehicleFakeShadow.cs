/*
 * Keeps a flat shadow under a vehicle: each LateUpdate copies the horizontal position of the
 * parent or its MeshWithAnim child, pins the height to a ground value, adds an offset and copies
 * only the yaw. When updates are not forced, the IsJumping setter switches between this tracking
 * and a fixed local pose. Landing snaps the shadow under the parent once and disables the
 * component, and jumping re-enables it. Awake must run before IsJumping is set, because the setter
 * uses the transform cached in Awake.
 */
using UnityEngine;

public class ssVehicleFakeShadow : MonoBehaviour
{
    public Vector3 offset = Vector3.zero;
    public bool alwaysUpdate = false;
    public bool updateWithMeshWithAnim = false;

    private Transform selfTrans;
    private Transform Parent;
    private bool isWing = false;

    public float Ground { get { return _Ground; } set { _Ground = value; } }
    private Transform irAnimTrans;
    private Vector3 Position = Vector3.zero;
    private Vector3 EulerAngle = Vector3.zero;
    
    private float _Ground = 0.08f;
    protected bool _IsJumping = true;
    public  bool IsJumping
    {
        get { return _IsJumping; }
        set
        {
            _IsJumping = value;
            if (!alwaysUpdate)
            {
                if (!value)
                {
                    Vector3 localPos = selfTrans.localPosition;
                    localPos.x = 0; localPos.y = 0.1f; localPos.z = 0;
                    localPos += offset;
                    selfTrans.localPosition = localPos;
                    selfTrans.localRotation = ssUtil.IdentityQuat;
                    this.enabled = false;//不再要更新
                }
                else
                {
                    this.enabled = true;
                    
                }
            }
        }
    }
    void Awake()
    {
        selfTrans = transform;
        Parent = selfTrans.parent;
        // When an irItemRaceManager instance exists, the shadow follows the animated mesh, and
        // that also forces continuous updates.
        updateWithMeshWithAnim |= irItemRaceManager.Instance != null;
        alwaysUpdate |= updateWithMeshWithAnim;
        Init();
    }
    
    void Init()
    {
        if(Parent)
        {
            irAnimTrans = Parent.Find("MeshWithAnim");
        }
        if(Parent != null)
        {
            // Init only raises _Ground and sets isWing and never clears them, so after
            // ChangeParent they keep the values from an earlier parent.
            if(Parent.name.Contains("Npc_Hp"))
            {
                _Ground = 0.2f;
            }

            if(Parent.name.Contains("Wing"))
            {
                isWing = true;
                _Ground = 0.2f;
            }
        }
    }

    public void ChangeParent(Transform _newParent)
    {
        if(_newParent)
        {
            selfTrans.parent = _newParent;
            Parent = _newParent;
            Init();
        }
    }

    void LateUpdate()
    {
        ForceUpdateShadowPos();
    }

    public void ForceUpdateShadowPos()
    {
        bool isNeedUpdate = alwaysUpdate || IsJumping;
        if(isNeedUpdate)
        {
            // If MeshWithAnim was not found, the chosen transform is null and the shadow is not
            // moved here.
            Transform parentTrans = updateWithMeshWithAnim ? irAnimTrans : Parent;
            if (parentTrans)
            {
                Position = parentTrans.position;

                // Height is replaced first and the offset added after, so offset.y lifts the
                // shadow: a parent at (3, 1.5, 7) with ground 0.08 and offset (0, 0.02, 0) gives
                // (3, 0.1, 7).
                Position.y = _Ground;
                Position += offset;
                EulerAngle.y = parentTrans.eulerAngles.y;

                selfTrans.position = Position;
                selfTrans.eulerAngles = EulerAngle;
            }
        }

        // This runs whether or not tracking was needed, and after it, so a wing shadow always
        // follows Parent with a fixed yaw of 180.
        if (isWing)
        {
            Position = Parent.position;
            Position.y = _Ground;
            Position += offset;
            selfTrans.position = Position;
            selfTrans.eulerAngles = new Vector3(0, 180, 0);
        }
    }
}
