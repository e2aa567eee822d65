/*
 * Turns its GameObject off when the player profile has no enabled red point for the key taken from
 * the object's name. Update runs on enable and every frame. In vehicle mode the name is parsed as
 * an id, and the five keys from ssVehicleInfo.MappingID(id, 0..4) are checked; any one enabled is
 * enough. Touch expands the keys the same way.
 */
using UnityEngine;

public class RedPoint : MonoBehaviour 
{
    GameObject CachedGO;
    bool bVehicle = false;

	void Awake()
	{
	    CachedGO = gameObject;
	}

	void OnEnable()
	{
		Update();
	}

    public void Update()
	{
		if (ssPlayerProfile.Instance != null)
		{
			bool bPoint = false;
			if (IsVehicle)
			{
				uint rid = 0;
				// A name that is not an unsigned number leaves bPoint false, so the object is
				// turned off.
				if (uint.TryParse(name, out rid))
				{
					for (byte c = 0; c < 5; c++)
					{
						uint vid = ssVehicleInfo.MappingID(rid, c);
                        if (ssPlayerProfile.Instance.IsRedPointEnable(vid.ToString()))
						{
							bPoint = true;
							break;
						}
					}
				}
			}
			else
			{
				bPoint = ssPlayerProfile.Instance.IsRedPointEnable(name);
			}
			
			if (!bPoint)
				CachedGO.SetActiveRecursively(false);
		}
	}
	
	public static void Touch(string Name , bool Vehicle = false)
	{
		if (Vehicle)
		{
			uint rid = 0;
			if (uint.TryParse(Name, out rid))
			{
				for (byte c = 0; c < 5; c++)
				{
					uint vid = ssVehicleInfo.MappingID(rid, c);
					ssPlayerProfile.Instance.TouchRedPoint(vid.ToString());
				}
			}
		}
		else
		{
			ssPlayerProfile.Instance.TouchRedPoint(Name);
		}
	}

	public bool IsVehicle
	{
		get { return bVehicle; }
		set { bVehicle = value; }
	}

}
