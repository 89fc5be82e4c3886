/*
 * Default IValneVikDomainOperator whose members do nothing: the list and entity methods return
 * null and FindMasterBy returns -1, so callers must handle those values. Subclasses override only
 * the members they need.
 */
using System.Collections.Generic;

namespace BBTCore
{
    public class ValneVikDomainOperatorNull : IValneVikDomainOperator
    {
        public virtual List<ValneVikTwoWayData> GetSendEntities()
        {
            return null;
        }

        public virtual List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            return null;
        }

        public virtual LocalMasterBase ConvertToMasterFromLocal(LocalBase localEntity)
        {
            return null;
        }

        public virtual int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity)
        {
            // -1 means no master matched, in the same way as List index searches.
            return -1;
        }

        public virtual LocalMasterBase CreateEmptyLocalMaster(System.DateTime dateTime)
        {
            return null;
        }
    }
}
