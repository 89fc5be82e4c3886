/*
 * Typed stage values that a version-up entry can carry. Declaration order fixes their integer
 * values, from All as 0 to Undefine as 4.
 */
namespace BBTCore
{
    /// <summary>
    /// Typed VersionUpStageTypes.
    /// </summary>
    public enum VersionUpStage
    {
        All,
        BirthControll,
        Pregnancy,
        DuringPregnancy,
        Undefine
    }
}
