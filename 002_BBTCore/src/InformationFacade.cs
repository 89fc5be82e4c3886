/*
 * Picks one notice to show from a list fetched by admin URL. Entries are ordered by start day,
 * then by id, and the first one that is both not yet recorded and inside its display period has
 * its id saved and is returned as a DTO. Null comes back when the fetch yields null or no entry
 * qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    //情報管理の処理をつかさどる業務クラス
    public class InformationFacade
    {
        public  InformationDataLogic informationDataLogic = new InformationDataLogic();
        public  InformationLogic informationLogic = new InformationLogic();

        //管理者URLより、お知らせ情報を取得
        public InformationDataDto GetInformationData(string url) {
            //管理者URLよりお知らせ情報を取得
            List<InformationData> informationDataList = informationDataLogic.GetInformationData(url);
            if (informationDataList == null) {
                return null;
            }
            //開始日・ID順に並べ、表示対象となる最初の1件を探す
            foreach (InformationData infoData in informationDataList.OrderBy(i => i.StartDay).ThenBy(i => i.Id))
            {
                // A non-null result means the entry passed the check and its id was already passed
                // to SaveOrEdit before the DTO is built.
                if (SaveInformationData(infoData) != null) {
                    //表示OKならデータを返す
                 InformationDataDto informationDto = new InformationDataDto(infoData);
                    return informationDto;
                }
            }
            //お知らせ取得データがDBに保存済みで表示対象なし
            return null;

        }

        /// <summary>
        /// Saves the id and returns the entry unchanged when valid; otherwise returns null and
        /// saves nothing.
        /// </summary>
        private InformationData SaveInformationData(InformationData infoData) {
            //このお知らせは表示対象か
            if (IsValidInformationData(infoData))
            {
                //ID保持しているからお知らせDBに情報を保存処理へ
                informationLogic.SaveOrEdit(infoData.Id);
                return infoData;
            }
            return null;
        }

        //お知らせ取得データの表示内容が有効か
        private bool IsValidInformationData(InformationData infoData) {
            //URLから取得したデータが、お知らせ表示DBに保存済みであったら
            if (informationLogic.Exists(infoData.Id)) {
                return false;
            }
            //今日が表示期間外であったら
            if (DateTime.Now < infoData.StartDay || infoData.EndDay < DateTime.Now) {
                return false;
            }
            return true;
        }
    }
}
