/*
 * Contract for exchanging one kind of record with ValneVik. Implementations collect two-way
 * entities that need sending, send them and return the replies, convert a local entity to a master
 * entity, locate a local entity's master in a list as an int, and build an empty master for a
 * given date.
 */
using System.Collections.Generic;

namespace BBTCore {
    public interface IValneVikDomainOperator
    {

        /// <summary>
        /// LocalMasterに更新の必要があるデータを統合して送信する
        /// </summary>
        /// <returns>送信したエンティティのリスト</returns>
        List<ValneVikTwoWayData> GetSendEntities();

        // API周り
        List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities);

        LocalMasterBase ConvertToMasterFromLocal(LocalBase localEntity);

        /// <summary>
        /// 引数で与えたLocalBaseに対応するLocalMasterをLocalMasterリストから検索する。
        /// </summary>
        /// <param name="masterList"></param>
        /// <param name="localEntity"></param>
        /// <returns>対応するLocalMasterを返す</returns>
        int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity);

        /// <summary>
        /// 引数で与えたDateTimeに対応するLocalMasterBaseを作る
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns>対応するLocalMasterBaseを返す</returns>
        LocalMasterBase CreateEmptyLocalMaster(System.DateTime dateTime);

    }
}
