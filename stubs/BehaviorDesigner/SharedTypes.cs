// Stand-in for Behavior Designer: the plug-in's shared variable types the game uses.
namespace BehaviorDesigner.Runtime
{
    public class SharedBool : SharedVariable<bool> { }

    public class SharedInt : SharedVariable<int> { }

    public class SharedFloat : SharedVariable<float> { }

    public class SharedString : SharedVariable<string> { }
}
