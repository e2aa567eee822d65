namespace SSRes
{
    public enum VehicleType
    {
    }
}
