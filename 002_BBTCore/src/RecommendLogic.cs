/*
 * Wraps ColumnService to get column lists and the column update value, and turns each service
 * result into plain return values. The list methods report success through a ref flag and the
 * total count through a ref int. Callers should read isFailure before trusting totalCount.
 */
using System.Collections.Generic;

namespace BBTCore
{
    public class RecommendLogic
    {
        public ColumnService service = new ColumnService();

        public virtual List<ColumnListItemJson> GetColumn( ColumnListParam param, ref bool isFailure, ref int totalCount )
        {
            var result = service.GetColumnList(param);

            if ( result.IsSuccess() )
            {
                isFailure = false;
                var res = result.GetResult<ColumnListJson>();
                totalCount = res.Content.TotalColumnCount;
                return res.Content.Columns;
            }

            // On failure totalCount keeps whatever value the caller passed in, so only the flag
            // and the empty list signal the error.
            isFailure = true;
            return new List<ColumnListItemJson>();
        }

        public virtual string GetColumnStartDateTime(ColumnListParam param)
        {
            var res = service.GetColumnUpdate(param);

            if (res.IsSuccess())
            {
                return (string)res.Result;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Same steps as GetColumn, but the ref parameters come in the opposite order, so a
        /// positional call cannot simply be moved from one method to the other.
        /// </summary>
        public virtual List<ColumnListItemJson> GetCategoryColumn(ColumnListParam param, ref int totalCount, 
                                                                    ref bool isFailure)
        {
            var result = service.GetColumnList(param);
            if(result.IsSuccess())
            {
                isFailure = false;
                var res = result.GetResult<ColumnListJson>();
                totalCount = res.Content.TotalColumnCount;
                return res.Content.Columns;
            }

            isFailure = true;
            return new List<ColumnListItemJson>();
        }
    }
}
