namespace SSRes
{
    public enum VehicleType
    {
        /// <summary>
        /// Starts at 1, so a default VehicleType value of 0 has no name.
        /// </summary>
        TRACTOR = 1,
    }
}
