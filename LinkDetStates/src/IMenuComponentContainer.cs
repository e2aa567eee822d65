/// <summary>
/// 菜单组件容器
/// </summary>
public interface IMenuComponentContainer
{
    /// <summary>
    /// The generic constraint ties the component type to itself, so only MenuComponent subclasses
    /// of their own type are accepted.
    /// </summary>
    void SetMenuComponent<T>(T menuComp) where T : MenuComponent<T>;
}
