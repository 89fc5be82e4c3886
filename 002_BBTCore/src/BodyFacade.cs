/*
 * Builds, for one of four colored cycle stages, a list of date-range and likelihood texts about
 * when a period may come, and supplies two fixed advice texts per stage. The constructor only
 * builds valneVikInfoLogic from the given DAO, and its client token picks the data source. When a
 * token exists, stage periods are read from stored master records and matched by PeriodStageNo.
 * Otherwise they are calculated from local menstruation records, using the most recent date and
 * the average cycle. Both paths map each color to internal indexes and turn each matching index
 * into a "start - end 頃" range and a label.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class BodyFacade
    {
        /// <summary>
        /// Its GetClientToken result decides which branch GetStagMenstruationPossibilityList takes.
        /// </summary>
        public ValneVikInfoLogic valneVikInfoLogic;
        public MenstruationLogic menstruationLogic = new MenstruationLogic();
        public StageLogic stageLogic = new StageLogic();
        public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();
        public PeriodStagePeriodMasterLogic periodStagePeriodMasterLogic = new PeriodStagePeriodMasterLogic();

       public BodyFacade(IValneVikInfoDao authorizationProviderDao)
        {
            valneVikInfoLogic = new ValneVikInfoLogic(authorizationProviderDao);
        }

        public List<StagMenstruationPossibilityDto> GetStagMenstruationPossibilityList(StageRangeDto.FourStageType type)
        {
            List<StagMenstruationPossibilityDto> returnList = new List<StagMenstruationPossibilityDto>();
            List<Menstruation> menstruationList = new List<Menstruation>();
            // recent and average keep these defaults on the linked path and are overwritten only
            // on the local path.
            DateTime recent = DateUtils.NullDate;
            int average = 0;
            int index = 0;
            List<int> indexList = new List<int>();
            // Each color maps to its indexes: Blue to 1 and 2, Pink to 3 and 4, Yellow to 5 and 6,
            // Green to 7. StageNone or any other value leaves indexList empty, so the method
            // returns an empty list.
            switch (type)
            {
                case StageRangeDto.FourStageType.StageBlue:
                    indexList.Add(1);
                    indexList.Add(2);
                    break;
                case StageRangeDto.FourStageType.StagePink:
                    indexList.Add(3);
                    indexList.Add(4);
                    break;
                case StageRangeDto.FourStageType.StageYellow:
                    indexList.Add(5);
                    indexList.Add(6);
                    break;
                case StageRangeDto.FourStageType.StageGreen:
                    indexList.Add(7);
                    break;
            }
            
            //リンク中の場合
            var isLinked = valneVikInfoLogic.GetClientToken() != null;
            // Only a null token counts as not linked; an empty string still takes the linked path.
            if (isLinked)
            {
                // DBから生理ステージ期間情報を取得する
                var stagMenstruationPossibilityDatas = periodStagePeriodMasterLogic.Get();
                // Every stored record is compared with every wanted index. Output follows the
                // order of the records returned by Get, and duplicate records produce duplicate
                // entries.
                foreach (var stagMenstruationPossibilityData in stagMenstruationPossibilityDatas)
                {
                    foreach (var target in indexList)
                    {
                        // ステージ判定
                        if (target == stagMenstruationPossibilityData.PeriodStageNo)
                        {
                            var data = new StagMenstruationPossibilityDto();
                            // Start and end are each formatted by DateUtils.StringMMDDFromDate,
                            // joined with " - " and followed by " 頃".
                            data.MenstruationPossibilityDuration = DateUtils.StringMMDDFromDate(stagMenstruationPossibilityData.Start) + " - " + DateUtils.StringMMDDFromDate(stagMenstruationPossibilityData.End) + " 頃";
                            // The linked path labels by the raw index 1 to 7, so index 3 gets
                            // "やや高い" here.
                            data.MenstruationPossibility = getLinkPossibilityString(target);
                            returnList.Add(data);
                        }
                    }
                }
            }
            else
            {// ローカルの場合
                
                menstruationList = menstruationLogic.Get();
                recent = menstruationLogic.GetRecentDate(menstruationList);
                average = calculationLogic.CalculateAverageCycle(menstruationList);
                // A null result from GetStageDate becomes an empty list, so the local path then
                // adds nothing.
                List<StageLogic.StagDataDto> working = stageLogic.GetStageDate(recent,average) ?? new List<StageLogic.StagDataDto>();
                foreach (StageLogic.StagDataDto stage in working)
                {
                    foreach (var target in indexList)
                    {
                        // 「まもなく以内」は判定には使わない。
                        if (target != 3)
                        {
                            // 下位ステージは１マイナスする。
                            int judge = target;
                            // Local stage numbers have no slot for index 3. Pink's index 4 becomes
                            // judge 3, Yellow's 5 and 6 become 4 and 5, Green's 7 becomes 6, and
                            // Blue's 1 and 2 stay as they are. Pink therefore matches only local
                            // stage 3.
                            if(target > 3) judge--;

                            // ステージ判定
                            if (judge == stage.stagType){
                                // 可能性日付文言取得
                                var data = new StagMenstruationPossibilityDto();
                                data.MenstruationPossibilityDuration = DateUtils.StringMMDDFromDate(stage.StageStart) + " - " + DateUtils.StringMMDDFromDate(stage.StageEnd) + " 頃";
                                // 可能性文言用のindex
                                index = judge;
                                // The label uses the shifted judge and not the target. For
                                // example, Green's target 7 becomes judge 6, which gives "中".
                                data.MenstruationPossibility = getLocalPossibilityString(index);
                                returnList.Add(data);
                            }
                        }
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Covers judge values 1 to 6. Any other number falls through to the initial "低い".
        /// </summary>
        private string getLocalPossibilityString(int index) {
            string possibility = "低い";
            switch (index) {
                case 1:
                    possibility = "低い";
                    break;
                case 2:
                    possibility = "中";
                    break;
                case 3:
                    possibility = "高い";
                    break;
                case 4:
                    possibility = "高い";
                    break;
                case 5:
                    possibility = "やや高い";
                    break;
                case 6:
                    possibility = "中";
                    break;
            }
            return possibility;
        }

        /// <summary>
        /// Covers the unshifted linked indexes 1 to 7, with the same "低い" fallback for any other
        /// number.
        /// </summary>
        private string getLinkPossibilityString(int index) {
            string possibility = "低い";
            switch (index)
            {
                case 1:
                    possibility = "低い";
                    break;
                case 2:
                    possibility = "中";
                    break;
                case 3:
                    possibility = "やや高い";
                    break;
                case 4:
                    possibility = "高い";
                    break;
                case 5:
                    possibility = "高い";
                    break;
                case 6:
                    possibility = "やや高い";
                    break;
                case 7:
                    possibility = "中";
                    break;
            }
            return possibility;
        }

        /// <summary>
        /// Returns exactly two strings for each colored stage, always in the same order: first
        /// lifestyle advice, then a note on basal body temperature. StageNone or an unknown value
        /// gives an empty list.
        /// </summary>
        public List<string> GetStageTextList(StageRangeDto.FourStageType stageType)
        {
            List<string> returnList = new List<string>();
            switch (stageType)
            {
                case StageRangeDto.FourStageType.StageBlue:
                    string blue_fu_hawse = "生理中のトラブルが多く、つらい時期ですよね。\n生理痛がつらい時は、血行が悪くならないよう、まずお腹を温めてみてください。気分がスッキリするので、入浴はおすすめです！\nあとは、できるだけビタミンEを含む食べ物を摂取するようにしましょう。";
                    string blue_naisyou = "月経期の突入とともに基礎体温は低温期に移行します。\n生理が始まっても基礎体温が高い場合、貧血やストレス過多などカラダの不調のサインかもしれません。\nまた、生理ではなく妊娠による着床出血の場合もあるので、月経期に基礎体温が下がらない場合はカラダの変化に注意しましょう。";
                    returnList.Add(blue_fu_hawse);
                    returnList.Add(blue_naisyou);
                    break;
                case StageRangeDto.FourStageType.StagePink:
                    string pink_fu_hawse = "女性ホルモンの分泌（エストロゲン）が増えて、とっても体調の良い時期です！\n肌や髪はツヤが出て、ダイエットも成功しやすくなります。\n明るくハッピーな気分になりやすいので、この時期に遊びやデートの予定を入れてみてはいかがでしょう。";
                    string pink_naisyou = "排卵日まで、基礎体温は低い状態が続きます。一般的には、排卵日当日にもっとも基礎体温が下がるとされていますが、人によっては最低体温日の数日後に排卵が起こるなど様々です。\n何周期か基礎体温を測り続けることで、自分のカラダの傾向を知れるといいですね。";
                    returnList.Add(pink_fu_hawse);
                    returnList.Add(pink_naisyou);
                    break;
                case StageRangeDto.FourStageType.StageYellow:
                    string yellow_fu_hawse = "だんだんと脂肪が燃えにくくなってきます。軽い運動や、お風呂あがりにストレッチやヨガを試してみてはいかがでしょうか。\nまた、今の時期は便秘になりやすいので注意！食物繊維を多く含む野菜や、豆製品をたべることをおすすめします。";
                    string yellow_naisyou = "黄体期に突入すると、基礎体温は低温期に比べて0.3~0.5℃ほど上昇します。\n「高温期になったかどうかわからない」という方も多くいますが、低温期・高温期がおおよそ二相性で、その温度差が0.3℃以上であれば排卵はしていると考えていいでしょう。\nまた、食事・運動・睡眠の生活改善で基礎体温が安定することも多いです。";
                    returnList.Add(yellow_fu_hawse);
                    returnList.Add(yellow_naisyou);
                    break;
                case StageRangeDto.FourStageType.StageGreen:
                    string green_fu_hawse = "この時期は、ココロがとっても不安定になりやすいので、自分にあったリラックス方法を試してみましょう。\nまた、甘いものが無性に食べたくなったり、ひどい眠気に襲われたりしそうです。なるべくカフェインを避け、穀物クッキーを食べるなどしてみてください。\nあまり神経質にならないで、音楽を聞いて癒やされるなど、出来るかぎりゆったり過ごすことをおすすめします。";
                    string green_naisyou = "基礎体温は引き続き高温が続きます。\n妊娠を希望される場合、生理が来るか来ないかドキドキするかもしれませんが、焦りは禁物です。\n妊娠検査薬が反応するのは、次の生理予定日から１週間後なので、まずは体温ノートで次の生理予定日を確認しましょう。";
                    returnList.Add(green_fu_hawse);
                    returnList.Add(green_naisyou);
                    break;
            }
            return returnList;
        }

        /// <summary>
        /// 日付に応じた出血予定テキストDto
        /// </summary>
        public class StagMenstruationPossibilityDto
        {
            /// <summary>
            /// 出血予定文言
            /// </summary>
            public string MenstruationPossibilityDuration { get; set; }
            /// <summary>
            /// 可能性文言
            /// </summary>
            public string MenstruationPossibility { get; set; }
        }
    }
}
