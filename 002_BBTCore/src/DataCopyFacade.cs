/*
 * Replaces the stored menstruation, temperature, comment and condition records with data copied
 * from LunaLite. Inside one transaction scope all four kinds are deleted first, then the copied
 * list is saved through DataCopyLogic, and the scope is committed.
 */
using System.Collections.Generic;
using BBTCore;

namespace BBTCore
{
    /// <summary>
    /// FromLunaLite DataCopy 画面
    /// </summary>
    public class DataCopyFacade
    {
        /// <summary>
        /// LunaLiteからコピーしたデータを保存する。
        /// </summary>
        public void SaveCopyDataFromLunaLite(List<DataCopyDto> data)
        {
            // Deleting must come before saving, otherwise the copied rows would be wiped. Commit
            // is reached only if every delete and the save return without throwing.
            using (var scope = new TransactionScope())
            {
                menstruationLogic.DeleteAll();      //生理
                temperatureLogic.DeleteAll();      //体温
                commentLogic.DeleteAll(); 
                conditionLogic.DeleteAll();

                dataCopyLogic.SaveCopyDataFromLunaLite(data);

                scope.Commit();
            }           
        }

        public DataCopyLogic dataCopyLogic = new DataCopyLogic();
        public MenstruationLogic menstruationLogic = new MenstruationLogic();
        public TemperatureLogic temperatureLogic = new TemperatureLogic();
        public CommentLogic commentLogic = new CommentLogic();
        public ConditionLogic conditionLogic = new ConditionLogic();
    }
}
