namespace BBTCore
{
    /// <summary>
    /// Typed VersionUpChargeTypes.
    /// </summary>
    public enum VersionUpCharge
    {
        All,
        InCharge,
        NotInCharge
    }
}
