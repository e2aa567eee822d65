/// <summary>
/// Parameters of the add-N2O action of a scene pickup: how much N2O the car gets.
/// </summary>
public class NssAddN2oParams : NssActionParam
{
    public uint N2oValue;
}
