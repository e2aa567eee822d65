using System;

/// <summary>
/// QTE
/// </summary>
public interface IQTE
{
    /// <summary>
    /// 获取QTE的最终结果
    /// </summary>
    IQTEResult Result { get; }
}


/// <summary>
/// QTE结果
/// </summary>
public interface IQTEResult
{
    /// <summary>
    /// 根据计算结果显示对应文字，为0表示系统无输出，其余数值表示可能对应qte表字段的BubbleIDArray或JudeIDArray
    /// </summary>
    float Value { get; }

    /// <summary>
    /// 客户端用于提示服务端的字符串
    /// </summary>
    string[] Msg { get; }

    /// <summary>
    /// 压入结果的数据
    /// </summary>
    Object[] Data { get; }
} 
