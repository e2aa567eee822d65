// Stand-in for Behavior Designer: the status a task reports from OnUpdate.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }
}
