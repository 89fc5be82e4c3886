/*
 * Converts between prefecture names and JP-nn area codes through two parallel arrays. The two
 * arrays are matched by index, so a name and its code must sit at the same position. For example,
 * 東京都 is at index 12 and so maps to JP-13.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    public static class AreaCodeHelper
    {
        /// <summary>
        /// The entries are in the same order as areaCodeList; adding, removing or moving one here
        /// requires the same change there.
        /// </summary>
        private static string[] areaNameList = new string[47] {"北海道",
                                                               "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県",
                                                               "茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県",
                                                               "新潟県", "富山県", "石川県", "福井県",
                                                               "山梨県", "長野県", "岐阜県", "静岡県", "愛知県", "三重県",
                                                               "滋賀県", "京都府", "大阪府", "兵庫県", "奈良県", "和歌山県",
                                                               "鳥取県", "島根県", "岡山県", "広島県", "山口県",
                                                               "徳島県", "香川県", "愛媛県", "高知県",
                                                               "福岡県", "佐賀県", "長崎県", "熊本県", "大分県", "宮崎県", "鹿児島県",
                                                               "沖縄県"};
        private static string[] areaCodeList = new string[47] {"JP-01",
                                                               "JP-02", "JP-03", "JP-04", "JP-05", "JP-06", "JP-07",
                                                               "JP-08", "JP-09", "JP-10", "JP-11", "JP-12", "JP-13", "JP-14",
                                                               "JP-15", "JP-16", "JP-17", "JP-18",
                                                               "JP-19", "JP-20", "JP-21", "JP-22", "JP-23", "JP-24",
                                                               "JP-25", "JP-26", "JP-27", "JP-28", "JP-29", "JP-30",
                                                               "JP-31", "JP-32", "JP-33", "JP-34", "JP-35",
                                                               "JP-36", "JP-37", "JP-38", "JP-39",
                                                               "JP-40", "JP-41", "JP-42", "JP-43", "JP-44", "JP-45", "JP-46",
                                                               "JP-47" };

        public static string GetAreaCodeBy(string areaName)
        {
            // IndexOf needs an exact match, so a name with extra spaces or another spelling is not
            // found.
            var index = areaNameList.ToList().IndexOf(areaName);
            // An unmatched name, null included, gives "ZZZZ" rather than null.
            if (index == -1) return "ZZZZ";

            return areaCodeList[index];
        }

        public static string GetAreaNameBy(string areaCode)
        {
            var index = areaCodeList.ToList().IndexOf(areaCode);
            // An unknown code gives the display name その他 instead of failing, so callers always get
            // a string.
            if (index == -1) return "その他";

            return areaNameList[index];
        }

        public static List<string> GetAreaNameList()
        {
            // Returns a new list, so changes made by the caller do not reach the private array.
            return areaNameList.ToList();
        }
    }
}
