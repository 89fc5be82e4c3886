/*
 * Gives each ValneVikMergeDataType value a Japanese label for MDB use through a static dictionary,
 * exposed as an extension method on the enum.
 */
using System.Collections.Generic;

namespace BBTCore
{
    public static class ValneVikMergeDataTypeExtention
    {
        /// <summary>
        /// ValneVikMergeDataType値をMDB用文字列に変換する
        /// </summary>
        /// <param name="dataType">ValneVikMergeDataType</param>
        /// <returns>MDB用文字列</returns>
        public static string ConvertMergeDataTypeToString(this ValneVikMergeDataType dataType)
        {
            // Uses the dictionary indexer, so a value without an entry throws KeyNotFoundException
            // instead of returning null or a default text.
            return DescriptionStr[dataType];
        }

        /// <summary>
        /// Add a label here whenever ValneVikMergeDataType gains a value.
        /// </summary>
        private static Dictionary<ValneVikMergeDataType, string> DescriptionStr = new()
        {
            {ValneVikMergeDataType.Menstruation , "生理日"},
            {ValneVikMergeDataType.Bbt , "基礎体温"}, 
            {ValneVikMergeDataType.Sex , "SEX"}, 
            {ValneVikMergeDataType.Condition , "メモ"}, 
            {ValneVikMergeDataType.Comment , "コメント"},
            {ValneVikMergeDataType.Temp , "体温"},
            {ValneVikMergeDataType.Weight , "体重"},
            {ValneVikMergeDataType.BloodPressure , "血圧"}
        };
    }
}
