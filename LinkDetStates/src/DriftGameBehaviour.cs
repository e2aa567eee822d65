using UnityEngine;

/// <summary>
/// Runs one drift car's behaviour tree: the tree object from the AI prefab is put under the car
/// with an NPCAIParams that hands the tree's tasks the actor's behaviour parameters, which are
/// refreshed every frame before the car itself updates; the player's car first takes the player's
/// input of the frame (PlayerCarInput).
/// </summary>
public class DriftGameBehaviour : IGameBehaviour
{
    private string mName = string.Empty;
    private IVehicle mVehicle;
    private GameObject mTreeObject;
    private NPCAIParams mAIParams;
    private PlayerCarInput mPlayerInput;

    public string Name
    {
        get { return mName; }
    }

    public void Init(IGamePub gamepub, string strAIPrefabName, IVehicle vhc)
    {
        mVehicle = vhc;
        mName = strAIPrefabName ?? string.Empty;
        mPlayerInput = (vhc != null && vhc.GetActorType() == ActorType.ActorTypePlayer) ? new PlayerCarInput(gamepub) : null;
        if (vhc == null || string.IsNullOrEmpty(strAIPrefabName))
        {
            return;
        }
        Object prefab = Resources.Load(strAIPrefabName);
        if (prefab == null)
        {
            Logger.ErrorLog("[DriftGameBehaviour] AI prefab not found: " + strAIPrefabName);
            return;
        }
        mTreeObject = Object.Instantiate(prefab) as GameObject;
        if (mTreeObject == null)
        {
            return;
        }
        GameObject root = vhc.GetRootGO();
        if (root != null)
        {
            mTreeObject.transform.parent = root.transform;
            mTreeObject.transform.localPosition = Vector3.zero;
        }
        mAIParams = mTreeObject.GetComponent<NPCAIParams>();
        if (mAIParams == null)
        {
            mAIParams = mTreeObject.AddComponent<NPCAIParams>();
        }
        GameBehaviourParams initParams = new GameBehaviourParams();
        initParams.mGamePub = gamepub;
        initParams.mVehicle = vhc;
        mAIParams.GBParams = initParams;
    }

    /// <summary>
    /// True when the car updated this frame (a car may skip frames).
    /// </summary>
    public bool Update(GameBehaviourParams _params, float deltaTime)
    {
        if (mAIParams != null && _params != null)
        {
            mAIParams.GBParams = _params;
        }
        if (mPlayerInput != null)
        {
            mPlayerInput.Apply(_params);
        }
        return mVehicle != null && mVehicle.Update(deltaTime);
    }

    public void Release()
    {
        if (mTreeObject != null)
        {
            Object.Destroy(mTreeObject);
        }
        mTreeObject = null;
        mAIParams = null;
        mPlayerInput = null;
        mVehicle = null;
    }
}
