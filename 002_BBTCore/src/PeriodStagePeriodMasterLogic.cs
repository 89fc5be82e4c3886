/*
 * Maps a day to one of four colour stages using stored period-stage ranges.
 * GetCurrentFourStageFromLink loads every row through Get and takes the first row whose Start..End
 * range contains the day. ConvertPeriodStageNoToFourTypeStage then turns that row's stage number
 * into Blue, Pink, Yellow or Green, falling back to StageNone.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// PeriodStagePeriodMasterに関わるロジック
    /// </summary>
    public class PeriodStagePeriodMasterLogic
    {
        public PeriodStagePeriodMasterDao dao = new PeriodStagePeriodMasterDao();

        /// <summary>
        /// 全データを取得する
        /// </summary>
        public virtual List<PeriodStagePeriodMaster> Get()
        {
            return dao.Select();
        }

        /// <summary>
        /// リストにあるオブジェクトを全て保存する
        /// </summary>
        public virtual void SaveOrEditAllData(List<PeriodStagePeriodMaster> dataList)
        {
            dao.InsertOrReplaceAll(dataList);
        }

        /// <summary>
        /// 全データを削除する
        /// </summary>
        public virtual void Delete()
        {
            dao.Delete();
        }

        public StageRangeDto.FourStageType GetCurrentFourStageFromLink(DateTime targetDay)
        {
            // マスタから生データを取り出す
            var stageDataArray = Get();

            // 4段階のステージ判定
            int periodStageNo = 0;

            // A null list gives StageNone. An empty list or one with no matching row also ends as
            // StageNone, because periodStageNo stays 0 and hits the default case.
            if (stageDataArray == null)
            {
                return StageRangeDto.FourStageType.StageNone;
            }

            foreach (var data in stageDataArray)
            {
                // Both bounds are inclusive: a row with Start equal to targetDay matches, and so
                // does one with End equal to targetDay.
                if (data.Start.CompareTo(targetDay) <= 0)
                {
                    if (data.End.CompareTo(targetDay) >= 0)
                    {
                        periodStageNo = data.PeriodStageNo;
                        // Rows are checked in list order and the first match wins, so where ranges
                        // overlap the earlier row decides the stage.
                        break;
                    }
                }
            }

            return ConvertPeriodStageNoToFourTypeStage(periodStageNo);
        }

        public StageRangeDto.FourStageType ConvertPeriodStageNoToFourTypeStage(int periodStageNo)
        {
            // periodStageNoから4種のステージに変換する
            var stage = StageRangeDto.FourStageType.StageNone;
            // Numbers map in pairs: 1–2 Blue, 3–4 Pink, 5–6 Yellow, and 7 alone is Green. For
            // example, 4 gives StagePink, while 0, a negative value or 8 gives StageNone.
            switch (periodStageNo)
            {
                case 1:
                    // 1は月経初期
                    stage = StageRangeDto.FourStageType.StageBlue;
                    break;
                case 2:
                    // 2は月経中期
                    stage = StageRangeDto.FourStageType.StageBlue;
                    break;
                case 3:
                    // 3は卵胞前期
                    stage = StageRangeDto.FourStageType.StagePink;
                    break;
                case 4:
                    // 4は卵胞後期
                    stage = StageRangeDto.FourStageType.StagePink;
                    break;
                case 5:
                    // 5は排卵期
                    stage = StageRangeDto.FourStageType.StageYellow;
                    break;
                case 6:
                    // 6は黄体期
                    stage = StageRangeDto.FourStageType.StageYellow;
                    break;
                case 7:
                    // 7は安定期
                    stage = StageRangeDto.FourStageType.StageGreen;
                    break;
                default:
                    stage = StageRangeDto.FourStageType.StageNone;
                    break;
            }

            return stage;
        }
    }
}
