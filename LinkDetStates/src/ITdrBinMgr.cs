using System.Collections.Generic;
using SSRes;

/// <summary>
/// 二进制配置表管理器
/// </summary>
public interface ITdrBinMgr : IModule
{
    /// <summary>
    /// 加载配置
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool LoadConfig<DataType>(string name) where DataType : tsf4g_csharp_interface, new();

    /// <summary>
    /// 获取封装的List数据
    /// example :List<Battle_PassiveSkillTable> _list = (List<Battle_PassiveSkillTable>)GetList<Battle_PassiveSkillTable>();
    /// </summary>
    /// <returns></returns>
    List<dataType> GetList<dataType>() where dataType : tsf4g_csharp_interface, new();

    /// <summary>
    /// 获取指定加载文件中的指定数据
    /// example:Battle_PassiveSkillTable _data = (Battle_PassiveSkillTable)GetData<Battle_PassiveSkillTable>(10001);
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    dataType GetData<dataType>(int id) where dataType : tsf4g_csharp_interface, new();

    /// <summary>
    /// 获取所有指定类型的记录数
    /// </summary>
    /// <returns></returns>
    int GetCount<dataType>() where dataType : tsf4g_csharp_interface, new();

    /// <summary>
    /// 删除某一类的配置数据
    /// </summary>
    void DeletDataType<dataType>() where dataType : tsf4g_csharp_interface, new();

    /// <summary>
    /// 清除所有的配置数据
    /// </summary>
    void ClearData();

    /// <summary>
    /// 获得二进制文件的路径
    /// </summary>
    /// <returns>二进制文件的路径</returns>
    string GetTdrBinPath<dataType>() where dataType : tsf4g_csharp_interface, new();
}
