/*
 * Converts the ValneVik purpose-item payload into a PurposeItemDto, copying each item's name,
 * display text and enabled flag. A null payload throws ArgumentNullException, and an ErrorCode
 * throws ArgumentException.
 */
namespace BBTCore
{
    /// <summary>
    /// 利用目的アイテムのDxo
    /// </summary>
    public static class PurposeItemDxo
    {

        /// <summary>
        /// ValneVik.ReceivePurposeItemsからPurposeItemDtoに変換
        /// </summary>
        /// <param name="src">ValneVik.ReceivePurposeItems</param>
        /// <returns>PurposeItemDto</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static PurposeItemDto Convert(ValneVikReceivePurposeItems src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            PurposeItemDto purposeItemDto = new PurposeItemDto()
            {
                PurposeItems = new List<PurposeItem>(),
            };

            // Gives one PurposeItem per element, in payload order. The list is created before the
            // loop, so it is non-null even when the payload list is empty.
            foreach (var item in src.PurposeList)
            {
                purposeItemDto.PurposeItems.Add(new PurposeItem { Name = item.Name, DisplayText = item.DisplayText, IsEnable = item.IsEnable });
            }

            return purposeItemDto;
        }
    }
}
