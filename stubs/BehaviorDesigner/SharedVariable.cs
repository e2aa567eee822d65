// Stand-in for Behavior Designer: variables shared between the tasks of a tree, each holding a Value.
namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
    }
}
