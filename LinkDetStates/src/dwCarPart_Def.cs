/// <summary>
/// Drift car part definitions: the index of a part in a car's part list (and in the part tabs of
/// the part upgrade screen).
/// </summary>
public class dwCarPart_Def
{
    public enum E_Part_Index
    {
        DRIFT_CAR_PARTS_ENGINE = 0,
    }
}
