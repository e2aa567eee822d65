/*
 * Loads binary config tables from Resources and keeps one record list per record type, in a
 * hashtable keyed by that type. LoadConfig reads a text asset's bytes, parses them into records
 * and stores the list. The getters then look lists up by type. GetTdrBinPath maps a record type to
 * the resource path LoadConfig takes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SSRes;

public class TdrBinMgr : MonoBaseModule, ITdrBinMgr
{
	private const string CONFIG_PATH_DRIFRACECARPARAM = "LocalConfig/DrifRaceCarParams";

	private Hashtable mResHashtable = new Hashtable();

    void Start()
    {
    }

    public void Release()
    {
        
    }

    public bool LoadConfig<DataType>(string name) where DataType : tsf4g_csharp_interface, new()
    {
		TextAsset xmlAsset = Resources.Load(name) as TextAsset;
		return this._LoadTdrBin<DataType>(xmlAsset.bytes);
    }
	
    private bool _LoadTdrBin<DataType>(byte[] assetBuffer) where DataType : tsf4g_csharp_interface, new()
    {
		DataType[] resBin = ResourceManager.GetTDRData<DataType>(assetBuffer);
        List<DataType> list = new List<DataType>(resBin);
		
		// If parsing yields no records, it returns false and leaves any earlier list for that type
		// in place.
		if ( list.Count == 0 )
			return false;
		
		Type type = typeof(DataType);
		// Loading the same type again replaces the earlier list instead of adding to it.
		if ( !mResHashtable.ContainsKey(type) )
		{
			mResHashtable.Add(type, list);
		}
		else
		{
			mResHashtable[type] = list;
		}

        return true;
    }

    public List<dataType> GetList<dataType>() where dataType : tsf4g_csharp_interface, new()
    {
        List<dataType> list = new List<dataType>();
        Type type = typeof(dataType);
        if (mResHashtable.ContainsKey(type))
        {
            // A type that was never loaded logs an error and gets a new, unstored empty list.
            list = (List<dataType>)mResHashtable[type];
        }
        else
            Debug.LogError("没有该类型数据");

        return list;
    }

    public dataType GetData<dataType>(int id) where dataType : tsf4g_csharp_interface, new()
    {
        // default is null for class types, so a new instance is created; struct types keep their
        // default value.
        dataType dta =default(dataType)!=null? default(dataType): new dataType();

        List<dataType> list = new List<dataType>();
        Type type = typeof(dataType);
        if (mResHashtable.ContainsKey(type))
        {
            list = (List<dataType>)mResHashtable[type];
            // id is a position in the loaded list, not a field of the record, so id 0 returns the
            // first record.
            dta = list[id];
        }
        else
        {
            Debug.LogError("没有该类型数据");
        }

        return dta;
    }

    public int GetCount<dataType>() where dataType : tsf4g_csharp_interface, new()
    {
        List<dataType> list = new List<dataType>();
        Type type = typeof(dataType);
        if (mResHashtable.ContainsKey(type))
        {
            list = (List<dataType>)mResHashtable[type];
        }
        else
            Debug.LogError("没有该类型数据");
        // Returns 0 for a type that was never loaded.
        return list.Count;
    }

    public void DeletDataType<dataType>() where dataType : tsf4g_csharp_interface, new()
    {
        Type type = typeof(dataType);
        if (mResHashtable.ContainsKey(type))
        {
            mResHashtable.Remove(type);
        }
    }

    public void ClearData()
    {
        mResHashtable.Clear();
    }

    public string GetTdrBinPath<dataType>() where dataType : tsf4g_csharp_interface, new()
    {
        Type type = typeof(dataType);
		
		// Only DrifRaceCarParams has a path; every other type gets an empty string.
		if ( type == typeof(DrifRaceCarParams) )
		{
			return CONFIG_PATH_DRIFRACECARPARAM;
		}
		
		
        return string.Empty;
    }
}
