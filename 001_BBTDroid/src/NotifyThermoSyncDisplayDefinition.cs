namespace BBT.Droid
{
    /// <summary>
    /// Values of the stored display count of the "sync your thermometer" prompt.
    /// </summary>
    public static class NotifyThermoSyncDisplayDefinition
    {
        /// <summary>
        /// Not shown yet; also the stored default.
        /// </summary>
        public const int THERMO_SYNC_VIEW_DISPLAY_NONE = 0;
    }
}
