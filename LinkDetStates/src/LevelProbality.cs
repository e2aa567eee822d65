/// <summary>
/// Inspector data: from Level on, a prefab setting is offered with weight Probality and at most
/// MaxCount copies at once.
/// </summary>
[System.Serializable]
public class LevelProbality
{
    public int Level;
    public int Probality;
    public int MaxCount;
}
