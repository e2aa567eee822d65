/// <summary>
/// Game module exposing vehicle control input and whether any input is present.
/// </summary>
public interface IInputModule : IModule
{
    void StartUpdateInput();

    VehicleCtrlInput GetInputData();

    bool IsNoInput();
}
