// Stand-in for Behavior Designer: base of decorator tasks, which wrap and gate one child task.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Decorator : Task
    {
        // Whether the child may run now; a decorator that does not override it never holds it back.
        public virtual bool CanExecute() { return true; }

        // Told the status the child returned each time it ran.
        public virtual void OnChildExecuted(TaskStatus childStatus) { }
    }
}
