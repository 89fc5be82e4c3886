namespace BBTCore
{
    /// <summary>
    /// Zero-based values, whereas ValneVikBbtInputType starts at 1, so convert by name, not by
    /// casting.
    /// </summary>
    public enum LocalBbtInputType
    {
        Manual,
        Device
    }
}
