/*
 * Shows the player's cars of one vehicle category as a grid of pooled list items, with three tab
 * highlights and a red-point marker for each category. Choosing a tab sets m_Type and calls
 * Refresh. RebuildWidget clears the old items, allocates one item per id in Garage's classified
 * list for m_Type, and lights the matching tab. Red-point visibility lives in static flags that
 * ReflashRedPoint recomputes across all three categories, so every instance reads the same values.
 * Picking an item selects that car in Garage and switches the garage view to its GARAGE state.
 */
using System.Collections.Generic ;

public class MenuGarageAtlas : MenuComponent<MenuGarageAtlas>
{
	public UIPanel m_Panel ;
	public UIGrid m_Grid ;
	public PrefabCfg m_carListItem ;
	public UnityEngine.GameObject m_ComRedPoint ;
	public UnityEngine.GameObject m_R_RedPoint ;
	public UnityEngine.GameObject m_Tcar_RedPoint ;
	public UnityEngine.GameObject [] m_Light ;

	/// <summary>
	/// Items currently under the grid; RebuildWidget returns each one to its pool or destroys it
	/// before building new ones.
	/// </summary>
	private List<UnityEngine.GameObject> m_ItemList = new List<UnityEngine.GameObject>() ;
	/// <summary>
	/// Selected category; its integer value indexes Garage.Instance.m_ClassificationCarsList.
	/// </summary>
	private Protocol.VEHICLE_TYPE m_Type ;
	public static bool isCom_RedPointShow = false;
	public static bool isR_RedPointShow = false;
	public static bool isTcar_RedPointShow = false;

	void Awake()
	{
		// Prepares the item prefab's pool before RebuildWidget allocates from m_carListItem.pool.
		m_carListItem.Init() ;
	}

	// rebuild widget's children
	public override void RebuildWidget()
	{
		// Each old item is detached first so it is no longer a child of the grid, then recycled if
		// it carries an ssObjectPool, otherwise destroyed.
		foreach(UnityEngine.GameObject item in m_ItemList)
		{
			item.transform.parent = null ;
			var pool = item.GetComponent<ssObjectPool>() ;
			if(pool != null)
			{
				pool.Recycle() ;
			}
			else
			{
				UnityEngine.Object.Destroy(item) ;
			}
		}

		m_ItemList.Clear() ;

		List<uint> carList = new List<uint>() ;
		foreach(uint id in ssVehicleData.m_VehicleList.Keys)
		{
			if(ssPlayerProfile.Instance.m_VehicleData.ContainsKey(id))
			{
				carList.Add(id) ;
			}
		}
		carList.Sort(Garage.Instance.SortCars) ;
		int index = 0 ;
		foreach(uint id in Garage.Instance.m_ClassificationCarsList[(int)m_Type])
		{
			ssVehicleInfo info = null ;
			if(ssVehicleData.m_VehicleList.ContainsKey(id))
			{
				info = ssVehicleData.m_VehicleList[id] ;
			}
			
			// A failed Alloc skips that id, but index still advances, so names can have gaps: if
			// the second of three allocations fails, the items are named 0 and 2.
			UnityEngine.GameObject item = m_carListItem.pool.Alloc() ;
			if(item)
			{
				item.name = index.ToString() ;
				item.transform.parent = m_Grid.transform ;
				item.transform.localPosition = UnityEngine.Vector3.zero ;
				item.transform.localScale = UnityEngine.Vector3.one ;
				var comp = item.GetComponent<ItemCarAtlas>() ;
				// Directs the item's selection events to this object.
				comp.m_selectEventReceiver = this.gameObject ;
				comp.Init(id) ;
				
				m_ItemList.Add(item) ;
			}
			
			index ++ ;
		}
		
		m_Grid.Reposition() ;
		m_Panel.Reposition() ;
		
		// Exactly one of the three tab highlights is lit; a type outside these three leaves
		// m_Light unchanged.
		if(m_Type == Protocol.VEHICLE_TYPE.VT_NORMAL)
		{
			m_Light[0].SetActiveRecursively(true) ;
			m_Light[1].SetActiveRecursively(false) ;
			m_Light[2].SetActiveRecursively(false) ;
		}
		else if(m_Type == Protocol.VEHICLE_TYPE.VT_LEADER)
		{
			m_Light[0].SetActiveRecursively(false) ;
			m_Light[1].SetActiveRecursively(true) ;
			m_Light[2].SetActiveRecursively(false) ;
		}
		else if(m_Type == Protocol.VEHICLE_TYPE.VT_T)
		{
			m_Light[0].SetActiveRecursively(false) ;
			m_Light[1].SetActiveRecursively(false) ;
			m_Light[2].SetActiveRecursively(true) ;
		}
		// Markers are hidden, the static flags recomputed, then each marker shown according to its
		// flag; markers that are not assigned are skipped.
		if(m_R_RedPoint != null)
		{
			m_R_RedPoint.SetActiveRecursively(false) ;
		}
		if(m_ComRedPoint != null)
		{
			m_ComRedPoint.SetActiveRecursively(false) ;
		}
		if(m_Tcar_RedPoint != null)
		{
			m_Tcar_RedPoint.SetActiveRecursively(false) ;
		}
		ReflashRedPoint() ;
		if(m_R_RedPoint != null)
		{
			m_R_RedPoint.SetActiveRecursively(isR_RedPointShow) ;
		}
		if(m_ComRedPoint != null)
		{
			m_ComRedPoint.SetActiveRecursively(isCom_RedPointShow) ;
		}
		if(m_Tcar_RedPoint != null)
		{
			m_Tcar_RedPoint.SetActiveRecursively(isTcar_RedPointShow) ;
		}
	}
	
	//批量对比是否红点显示
	public static void ReflashRedPoint()
	{
		// Each flag starts false and becomes true if any car in its category has its red point
		// enabled under the key Car_ plus its id, e.g. Car_12 for id 12.
		isCom_RedPointShow = false;
		isR_RedPointShow = false;
		isTcar_RedPointShow = false;
		foreach(uint id in Garage.Instance.m_ClassificationCarsList[(int)Protocol.VEHICLE_TYPE.VT_NORMAL])
		{
			string carStr = "Car_" + id.ToString() ;
			if(ssPlayerProfile.Instance.IsRedPointEnable(carStr))
			{
				isCom_RedPointShow = true;
			}
		}
		foreach(uint id in Garage.Instance.m_ClassificationCarsList[(int)Protocol.VEHICLE_TYPE.VT_LEADER])
		{
			string carStr = "Car_" + id.ToString() ;
			if(ssPlayerProfile.Instance.IsRedPointEnable(carStr))
			{
				isR_RedPointShow = true;
			}
		}
		foreach(uint id in Garage.Instance.m_ClassificationCarsList[(int)Protocol.VEHICLE_TYPE.VT_T])
		{
			string carStr = "Car_" + id.ToString() ;
			if(ssPlayerProfile.Instance.IsRedPointEnable(carStr))
			{
				isTcar_RedPointShow = true;
			}
		}
	}

	private void OnCarSelect(ItemCarAtlas item)
	{
		Garage.Instance.SelectCar(item.m_carID) ;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE) ;
	}

	private void OnSelect1()
	{
		// Choosing the tab that is already selected returns without a refresh.
		if(m_Type == Protocol.VEHICLE_TYPE.VT_NORMAL)
		{
			return ;
		}
		m_Type = Protocol.VEHICLE_TYPE.VT_NORMAL ;
		Refresh() ;
	}

	private void OnSelect2()
	{
		if(m_Type == Protocol.VEHICLE_TYPE.VT_LEADER)
		{
			return ;
		}
		m_Type = Protocol.VEHICLE_TYPE.VT_LEADER ;
		Refresh() ;
	}

	private void OnSelect3()
	{
		if(m_Type == Protocol.VEHICLE_TYPE.VT_T)
		{
			return ;
		}
		m_Type = Protocol.VEHICLE_TYPE.VT_T ;
		Refresh() ;
	}
}
