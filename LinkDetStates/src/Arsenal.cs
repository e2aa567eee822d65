/*
 * Builds and drives a weapon showroom: Init loads a share camera and a room under a new root,
 * finds the bullet attach point and two cameras by name, and creates two WeaponController
 * instances. Refresh rebuilds the list of owned weapon IDs, and NextWeapon steps a wrapped index
 * through that list and stores the selected ID. It then re-equips a bullet preview in slot 0 and a
 * car with the weapon mounted, and refreshes the menus. Init must run before Refresh or
 * NextWeapon, because it creates the list and both controllers. Update fires the bullet preview
 * every frame once Init has run.
 */
using UnityEngine;
public class Arsenal : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance returns the Arsenal that woke most
    /// recently, or null after it is destroyed.
    /// </summary>
    private static Arsenal m_Instance;
    
    public float m_MoveDistance;

    private GameObject m_BulletAttachPoint;
    private GameObject m_BulletCamera;

    private GameObject m_WeaponCamera;
    /// <summary>
    /// Init seeds this from ssPlayerInfo.CurWeaponID, and RebuildWeaponsID searches for it to set
    /// m_CurrentIndex.
    /// </summary>
    public uint m_SelectedWeaponID = 0;

    public static GameObject m_WeaponShareCamera;
    private GameObject m_ShowRoomRoot;
    private GameObject m_Room;
    /// <summary>
    /// Stays at its previous value when a rebuild does not find the selected ID; from -1 with five
    /// weapons, NextWeapon(0) wraps to index 4.
    /// </summary>
    public int m_CurrentIndex = -1;

    /// <summary>
    /// Holds the bullet preview at m_BulletAttachPoint, while weaponController mounts the weapon on
    /// the displayed car; both use slot 0 only.
    /// </summary>
    private WeaponController BulletController = null;
    public System.Collections.Generic.List<uint> m_weaponIDList;
    private GameObject m_CurrentCar;
    private WeaponController weaponController = null;
    public int WeaponCount
    {
        get
        {
            return m_weaponIDList.Count;
        }
    }
    public uint m_EquipCarID;

    /// <summary>
    /// Makes repeated Init calls do nothing and keeps Update from firing before the controllers
    /// exist.
    /// </summary>
    private bool m_bInit = false;
    
    public static Arsenal Instance
    {
        get
        {
            return m_Instance;
        }
    }
    
    public void Awake()
    {
        m_Instance = this;

        m_bInit = false;

        m_EquipCarID = 0;
    }
    
    public void Init()
    {
        if (m_bInit == false)
        {
            m_bInit = true;
            m_WeaponShareCamera = Instantiate(Resources.Load("UI/Normal/WeaponShareCamera")) as GameObject;
            m_WeaponShareCamera.transform.parent = transform;
            m_ShowRoomRoot = new GameObject("ShowRoomRoot");
            m_ShowRoomRoot.transform.parent = this.transform;
            // The root's WeaponCarAngle receives the room's CarRot; ArsenalInView and
            // ArsenalOutView send their messages to this root.
            WeaponCarAngle weaponCarAngle = m_ShowRoomRoot.AddComponent<WeaponCarAngle>();
            m_Room = Instantiate(Resources.Load("UI/Normal/ShowRoomArsenal")) as GameObject;
            weaponCarAngle.m_CarRot = m_Room.AddComponent<CarRot>();
            m_Room.transform.parent = m_ShowRoomRoot.transform; 
            m_Room.transform.localRotation = Quaternion.identity;
            // These lookups must come before CreateWeaponController, which creates
            // BulletController only if an attach point was found.
            m_BulletAttachPoint = GameObject.Find("BulletAttachPoint");
            m_BulletCamera = GameObject.Find("BulletCamera");
            m_WeaponCamera = GameObject.Find("ArsenalWeaponCamera");
            CreateWeaponController();

            m_weaponIDList = new System.Collections.Generic.List<uint>();
            m_weaponIDList.Clear();

            m_WeaponShareCamera.SetActiveRecursively(false);

            //dont call the next weapon function as it causes us to change our selected weapon.
            m_SelectedWeaponID = ssPlayerInfo.CurWeaponID; 
        }  
    }

    protected void CreateWeaponController()
    {
        // BulletController is created at most once, but weaponController is replaced on every
        // call.
        if (BulletController == null && m_BulletAttachPoint)
        {
            BulletController = new WeaponController(m_BulletAttachPoint);
        }
        weaponController = new WeaponController(gameObject);
    }
    
    private void OnDestroy()
    {
        m_WeaponCamera = null;
        m_BulletCamera = null;
        m_Instance = null;

        // Weapons are destroyed through their controllers before the references are dropped.
        if (BulletController != null)
        {
            BulletController.DestroyAllWeapon();
        }
        if (weaponController != null)
        {
            weaponController.DestroyAllWeapon();
        }
        BulletController = null;
        weaponController = null;
        if (m_weaponIDList != null)
        {
            m_weaponIDList.Clear();
            m_weaponIDList = null;
        }
        m_EquipCarID = 0;
    }

	/// <summary>
	/// Passing 0 to NextWeapon re-equips the current selection without moving the index.
	/// </summary>
	public void Refresh(bool bRefreshMenuArsenal = true)
	{
		RebuildWeaponsID();
		NextWeapon(0, bRefreshMenuArsenal);
	}
    
    public void RebuildWeaponsID()
    {
        m_weaponIDList.Clear();
        // Keeps commodities whose thing has chType 6, in the dictionary's enumeration order, so
        // indices can shift between rebuilds.
        foreach (SSRes.Commodity c in ssPlayerProfile.Instance.m_CommodityData.Values)
        {
            SSRes.Thing thing = ssPlayerProfile.Instance.GetThing((uint)c.iID);
            if (thing != null && thing.chType == 6)
            {
                m_weaponIDList.Add((uint)c.iID);
            }
        }

        // Takes the first match; if there is none, m_CurrentIndex is not reset.
        for (int i = 0; i < m_weaponIDList.Count; i++)
        {
            if (m_weaponIDList[i] == m_SelectedWeaponID)
            {
                m_CurrentIndex = i;
                break;
            }
        }
    }
    
    public void NextWeapon(int dir, bool refreshMenuArsenal = true)
    {
        // With no weapons, nothing is equipped and no menu is refreshed.
        if (WeaponCount == 0)
        {
            return;
        }
        m_CurrentIndex += dir;
        // C# % keeps the dividend's sign, so adding WeaponCount wraps negatives: index 0, dir -1,
        // count 5 gives (-1 % 5 + 5) % 5 = 4. An empty list returns before this point.
        m_CurrentIndex = (m_CurrentIndex % WeaponCount + WeaponCount) % WeaponCount;
        m_SelectedWeaponID = m_weaponIDList[m_CurrentIndex];
        // The same membership test sets the quick-start flag and decides whether the selection is
        // written to player info, so an unlisted ID is shown but not saved.
        if (ssWeaponInfo.m_WeaponList.ContainsKey(m_SelectedWeaponID))
        {
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = true;
        }
        else 
        {
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = false;
        }
        if (ssWeaponInfo.m_WeaponList.ContainsKey(m_SelectedWeaponID))
        {
            ssPlayerInfo.CurWeaponID = m_SelectedWeaponID;
        }
		
		// Both previews are equipped before the menus refresh, so the menus see the new selection.
		EquipBullet();
		EquipCarAndWeapon();
        MenuArsenalTopNav.Refresh();
		if (refreshMenuArsenal) { MenuArsenal.Refresh(); }
		MenuQuickStart.Refresh();
    }

    private void Update()
    {
        if (m_bInit)
        {
            BulletController.LaunchWeapon(0);
        }
    }

    private GameObject GetShowCarPrefab()
    {
        return ssPlayerProfile.Instance.GetVehiclePrefab(ssPlayerInfo.CurVehicleID, false);
    }

    /// <summary>
    /// Only the level reaches slot 0 of the bullet preview.
    /// </summary>
    public void UpdateWeapon(uint weaponID, byte level)
    {
		BulletController.SetWeaponLevel(0, level);
    }

	/// <summary>
	/// true shows the share camera on its own; false restores the bullet and weapon cameras and
	/// hides the share camera.
	/// </summary>
	public void SetWeaponShowCameraActive(bool state)
	{
		if (state == true)
		{
			m_BulletCamera.SetActiveRecursively(false);
			m_WeaponCamera.SetActiveRecursively(false);
			m_WeaponShareCamera.SetActiveRecursively(true);
		}
		else
		{
			m_BulletCamera.SetActiveRecursively(true);
			m_WeaponCamera.SetActiveRecursively(true);
			m_WeaponShareCamera.SetActiveRecursively(false);
		}
	}

	public void ArsenalInView()
	{
		m_ShowRoomRoot.SendMessage("InView");
	}

	public void ArsenalOutView()
	{
		m_ShowRoomRoot.SendMessage("OutView");
	}

	/// <summary>
	/// Uses the weapon's own level when it is below the max, otherwise the max: bLevel 3 with max 5
	/// gives 3, bLevel 7 gives 5, and no info gives 5.
	/// </summary>
	private void EquipBullet()
	{
		BulletController.DestroyWeapon(0);
		uint weaponMaxlevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(m_SelectedWeaponID);
		var weaponInfo = ssWeaponInfo.QueryWeaponInfo(m_SelectedWeaponID);
		if(weaponInfo != null && weaponInfo.bLevel < weaponMaxlevel)
		{
			BulletController.AddWeapon(0, m_SelectedWeaponID, weaponInfo.bLevel, m_BulletAttachPoint.transform, null);
			BulletController.SetLauncherUIMode(0, true);
			BulletController.ShowWeapon(0);
		}
		else
		{
			BulletController.AddWeapon(0, m_SelectedWeaponID, weaponMaxlevel, m_BulletAttachPoint.transform, null);
			BulletController.SetLauncherUIMode(0, true);
			BulletController.ShowWeapon(0);
		}
	}

	/// <summary>
	/// Replaces any previous car with a new instance for CurVehicleID, placed at the room's local
	/// origin.
	/// </summary>
	private void EquipCarAndWeapon()
	{
		if (null != m_CurrentCar)
		{
			Destroy(m_CurrentCar);
			m_CurrentCar = null;
		}
		
		GameObject showCarPrefab = Instantiate(GetShowCarPrefab()) as GameObject;
		showCarPrefab.transform.parent = m_Room.transform;
		showCarPrefab.transform.localPosition = Vector3.zero;
		showCarPrefab.transform.localRotation = Quaternion.identity;
		m_EquipCarID = ssPlayerInfo.CurVehicleID;
		m_CurrentCar = showCarPrefab;
		// The weapon is mounted only if both sockets exist: weaponSocket as a direct child, and
		// weaponShowSocket under the Mesh child.
		Transform weaponSocket = showCarPrefab.transform.FindChild("weaponSocket");
		Transform weaponShowSocket = null;
		Transform nodeMesh = showCarPrefab.transform.FindChild("Mesh");
		
		if (nodeMesh)
		{
			weaponShowSocket = nodeMesh.FindChild("weaponShowSocket");
		}
		
		if (null != weaponSocket && null != weaponShowSocket)
		{
            weaponController.DestroyWeapon(0);
            var weaponInfo = ssWeaponInfo.QueryWeaponInfo(m_SelectedWeaponID);
            if(weaponInfo != null)
            {
                weaponController.AddWeapon(0, weaponInfo.dwID, weaponInfo.bLevel, weaponSocket, weaponShowSocket);
            }
            else
            {
                // Without weapon info, the raw ID is mounted at level 1.
                weaponController.AddWeapon(0, m_SelectedWeaponID, 1, weaponSocket, weaponShowSocket);
            }
            
            weaponController.ShowWeapon(0);
        }

        //change the standing modern sitting robot
        Transform_Garage transformGarage = showCarPrefab.GetComponent<Transform_Garage>();
        if (null != transformGarage)
        {
            transformGarage.ImmediatelyTransform(false);
            // Unity's Destroy waits until the end of the frame, so the robot is detached first to
            // take it out of the car's hierarchy at once.
            transformGarage.robotMode.transform.parent = null;
            Destroy(transformGarage.robotMode.gameObject);
            NGUITools.Destroy(transformGarage);
        }
	}
}
