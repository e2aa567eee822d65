// Stand-in for Behavior Designer: base of conditional tasks (tasks that test the game).
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Conditional : Task
    {
    }
}
