namespace BBTCore
{
    /// <summary>
    /// Typed VersionUpTargetTypes.
    /// </summary>
    public enum VersionUpTarget
    {
        All,
        Local,
        Login
    }
}
