using BehaviorDesigner.Runtime.Tasks;
[TaskDescription("中断BTWhileLoop或者BTNodesFlow，如果子节点返回Success，则中断")]
[TaskCategory("ANssProject/FlowControl")]
[TaskIcon("{SkinColor}InterruptIcon.png")]
public class BTBrakeFlow :  Decorator,IBTBrakeFlow
{
    private bool mIsBraked = false;
    private TaskStatus executionStatus = TaskStatus.Inactive;


    //************************************************************************
    //方法覆盖部分

    public override void OnDestroy()
    {
        base.OnDestroy();
    }



    public override void OnStart()
    {
        base.OnStart();
        // Cleared on every start so a Success from an earlier run does not brake the next pass.
        mIsBraked = false;
    }

    /// <summary>
    /// Subclasses can override this method so the custom decorator has control over if the child should execute.
    /// 装饰器节点/条件装饰节点必须实现的方法，由子类去进行必要的重写。
    /// 可被重写且不可被外部调用
    /// </summary>
    public override bool CanExecute()
    {
        // The child runs once to completion. Any Success or Failure status stops further execution
        // until OnEnd resets the status.
        return executionStatus == TaskStatus.Inactive || executionStatus == TaskStatus.Running;
    }

    /// <summary>
    /// Called when an inherited class executes a child.
    /// </summary>
    /// <param name="childStatus">The last child return status.</param>
    public override void OnChildExecuted(TaskStatus childStatus)
    {
        if (childStatus == TaskStatus.Success)
        {
            // Only Success brakes. Failure leaves the flag false.
            mIsBraked = true;
        }


        executionStatus = childStatus;
    }


    public override void OnEnd()
    {
        // Resetting here lets CanExecute allow the child again on the next start.
        executionStatus = TaskStatus.Inactive;
    }
    //方法覆盖部分结束
    //************************************************************************

    /// <summary>
    /// 返回这个Break状态节点是否中断了内部的child节点
    /// </summary> 
    public bool IsBrakeFlow
    {
        get
        {
            return mIsBraked;
        }

    }
}
