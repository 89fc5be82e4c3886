/*
 * Observable date holder. The setter stores the value, marks the object changed and notifies
 * observers, so each assignment reaches every registered observer even when the date is unchanged.
 */
using System;
using Java.Util;

namespace BBT.Droid
{
    /// <summary>
    /// ステージ分けダイアログをリアルタイムに変更するためのクラス
    /// 定期記録ダイアログ遷移で日付を保持
    /// 定期記録ダイアログ遷移先で日付を挿入か更新を判定
    /// </summary>
    /// <remarks>
    /// ステージ分けダイアログに遷移する度に、再度ステージ分けを行わないためのクラス
    /// ステージ分けを行う度にオブザーバーへと通知し、保持している日付の情報を更新する
    /// </remarks>
    public class LastEditRecordDate : Observable
    {
        DateTime date;
        public DateTime Date
        {
            get { return date; }
            set {
                date = value;
                SetChanged();
                NotifyObservers();
            }
        }
    }
}
