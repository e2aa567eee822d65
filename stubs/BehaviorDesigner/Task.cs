// Stand-in for Behavior Designer: base of every task; its owner Behavior gives it the game object.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        // The Behavior (tree component) that runs this task; it sets this when it takes the task.
        public Behavior Owner { get; set; }

        protected GameObject gameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        public virtual void OnStart() { }

        // A task that does not override OnUpdate has nothing to do and so completes at once.
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }

        public virtual void OnEnd() { }

        public virtual void OnReset() { }

        public virtual void OnDestroy() { }
    }
}
