namespace BBTCore {
    /// <summary>
    /// Ordered from least to most urgent; values 0 to 2.
    /// </summary>
    public enum ForceVersionUpFlag
    {
        /// <summary>
        /// バージョンアップ不要
        /// </summary>
        Unnecessary,

        /// <summary>
        /// バージョンアップ推奨
        /// </summary>
        Optional,

        /// <summary>
        /// バージョンアップ要求
        /// </summary>
        Required
    }
}
