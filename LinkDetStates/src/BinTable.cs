/// <summary>
/// Primary keys of the game's binary config tables that code names directly: the default cars
/// and the default racer.
/// </summary>
public static class BinTable
{
    public static class VehicleSet
    {
        public enum PRIMARYKEY : uint
        {
            /// <summary>
            /// The car a new player starts with.
            /// </summary>
            ID_10040 = 10040,
            ID_10402 = 10402,
        }
    }

    public static class Racer
    {
        public enum PRIMARYKEY : uint
        {
            /// <summary>
            /// The racer a new player starts with.
            /// </summary>
            ID_20001 = 20001,
        }
    }
}
