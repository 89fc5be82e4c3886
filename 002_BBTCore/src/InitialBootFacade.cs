/*
 * Handles startup-screen data for recorded period start days through a single MenstruationLogic
 * field. It reads the latest start day as a Japanese-format string, reports whether fewer than two
 * records exist, wipes all records, and replaces every record with exactly two start days.
 * Replacement runs inside a transaction scope that commits only after both saves succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore {
    // 起動画面の処理をつかさどる業務クラス
    public class InitialBootFacade {

        public MenstruationLogic logic = new MenstruationLogic();


        public string LoadRecentDate() { 

            //MenstruationData内のデータを全てとってくる
            List<Menstruation> menstruations = logic.Get();

            // An empty store yields null rather than a formatted string, so callers must handle
            // null.
            if (menstruations.Count == 0) {
                    return null;
                } else {
                  //最も最近の生理開始日を取得
                    DateTime dateTime = logic.GetRecentDate(menstruations);
                    return DateUtils.StringFromDateJapanFormat(dateTime);
                }
            
        }

  //「最近つけた」ボタンが押されたときに、DB内のデータを全消去するメソッド
      public void DeleteMenstruatiion() {

            logic.DeleteAll();
        }

     //記録済みの生理開始日が2件未満かどうか
        public bool IsFulfillInputCondition() {
            //MenstruationData内のデータを全てをとってきて、件数が2件未満かを返す
            List<Menstruation> menstruations = logic.Get();
            return menstruations.Count < 2;
        }

        //　使いかたガイドの３DB情報を編集　　
        public void SaveTwoMenstruationPeriod(DateTime date1, DateTime date2) {
            // Deleting each existing record and saving both dates share one scope, and Commit is
            // reached only if no earlier step throws.
            using (TransactionScope t = new TransactionScope()) {
                foreach (Menstruation mens in logic.Get())
                {
                    logic.Delete(mens.StartDay);
                }
                logic.SaveOrEdit(date1);  
                logic.SaveOrEdit(date2);
                t.Commit();
            }
        }


        //　新規作成の設定画面で登録された生理開始日と、周期から算出した前回の開始日をDBに保存する。
        public void SaveMensAndCycle(string date, string cycle) {
            using (TransactionScope t = new TransactionScope()) {
                // Only the first two characters become the day count: a cycle of "28…" gives 28,
                // so the earlier start is date minus 28 days. A cycle shorter than two characters
                // throws here.
                string CycleFormat = cycle.Substring(0, 2);
                DateTime date1 = DateTime.Parse(date);
                DateTime date2 = DateTime.Parse(date).AddDays(-Convert.ToInt32(CycleFormat));

                foreach (Menstruation mens in logic.Get())
                {
                    logic.Delete(mens.StartDay);
                }
                logic.SaveOrEdit(date1);
                logic.SaveOrEdit(date2);
                t.Commit();
            }
        }
            }
}
