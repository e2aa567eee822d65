/// <summary>
/// Module that also listens for events and exposes one test entry point.
/// </summary>
public interface ITestModule : IModule, INssEventListener
{
    void TestFun();
};
