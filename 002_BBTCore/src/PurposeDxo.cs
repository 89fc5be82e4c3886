/*
 * Converts the ValneVik purpose payload into a PurposeDto holding one Purpose per listed item, in
 * payload order. A null payload throws ArgumentNullException, and an ErrorCode throws
 * ArgumentException.
 */
namespace BBTCore
{
    /// <summary>
    /// 利用目的のDxo
    /// </summary>
    public static class PurposeDxo
    {
        /// <summary>
        /// ValneVik.ReceivePurposeData を PurposeDto に変換
        /// </summary>
        /// <param name="src">ValneVik.ReceivePurposeData</param>
        /// <returns>PurposeDto</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static PurposeDto Convert(ValneVikReceivePurposeData src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            PurposeDto purposeDto = new PurposeDto()
            {
                Purposes = new List<Purpose>(),
            };

            // A null PurposeList leaves Purposes as the empty list created above.
            if (src.PurposeList != null)
            {
                foreach (var item in src.PurposeList)
                {
                    // Status is an integer code; only 1 gives true.
                    purposeDto.Purposes.Add(new Purpose { Name = item.Name, Status = item.Status == 1 });
                }
            }

            return purposeDto;
        }
    }
}
