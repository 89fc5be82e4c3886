namespace BBTCore
{
    /// <summary>
    /// Member names are mixed case; text produced by ToString keeps that casing.
    /// </summary>
    public enum ValneVikOvulationCheckerType
    {
        /// <summary>
        /// その他
        /// </summary>
        Other,

        /// <summary>
        /// 排卵検査薬
        /// </summary>
        medicine,

        /// <summary>
        /// 病院
        /// </summary>
        hospital,
    }
}
