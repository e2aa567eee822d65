// Stand-in for Behavior Designer: base of action tasks (tasks that change the game).
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Action : Task
    {
    }
}
