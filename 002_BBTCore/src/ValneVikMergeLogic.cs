using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    /// Pairs local period records with service records that start in the same year and month.
    /// Service records left unpaired are added afterwards as entries with no local side.
    /// </summary>
    public class ValneVikMergeLogic
    {
        /// <summary>
        /// Both input lists are changed in place. The app list is re-sorted, and paired service
        /// records are removed from valneVikEntityList. An empty app list yields one entry per
        /// service record.
        /// </summary>
        public virtual List<ValneVikMergeMenstruationCellViewDto> GetMenstruationMergeDto(List<MenstruationMaster> valneVikEntityList, List<Menstruation> appEntityList)
        {
            var dtoList = new List<ValneVikMergeMenstruationCellViewDto>();

            // Newest-first start order sets the order of the app-side entries in the result.
            appEntityList.Sort((a, b) => DateTime.Compare(b.StartDay, a.StartDay));

            appEntityList.ForEach(registerEntity =>
            {
                MenstruationMaster oldestEntity;

                // The same-month list is rebuilt from what remains for each app record. When two
                // app records share a month, the later one can only pair with a service record the
                // earlier one did not take, or with none.
                var sameMonthValneVikEntityList = SameMonthEntityList(valneVikEntityList, registerEntity.StartDay);

                if (sameMonthValneVikEntityList.Count == 0)
                {
                    dtoList.Add(CreateMensMergeDto(null,registerEntity));
                }
                else
                {
                    // Only one service record per month is paired. The others from that month stay
                    // in valneVikEntityList and appear later as service-only entries.
                    oldestEntity = GetOldestDateInLinkEntityList(sameMonthValneVikEntityList);

                    sameMonthValneVikEntityList.ForEach((sameMonthEntity) =>
                    {
                        if (sameMonthEntity == oldestEntity)
                        {
                            dtoList.Add(CreateMensMergeDto(sameMonthEntity, registerEntity));
                            // Removing here is allowed because the loop walks the separate list
                            // returned by FindAll, not valneVikEntityList.
                            valneVikEntityList.Remove(sameMonthEntity);
                        }
                    });
                }
            });


            // Whatever is still in the list had no same-month app record.
            valneVikEntityList.ForEach((registerLinkEntity) =>
            {
                dtoList.Add(CreateMensMergeDto(registerLinkEntity,null));
            });

            return dtoList;
        }

        /// <summary>
        /// A missing side becomes an empty object dated NullDate, so the DTO never receives null.
        /// </summary>
        public ValneVikMergeMenstruationCellViewDto CreateMensMergeDto(MenstruationMaster valneVikEntity, Menstruation appEntity)
        {

            if (valneVikEntity == null)
            {
                valneVikEntity = new MenstruationMaster();
                valneVikEntity.Start = DateUtils.NullDate;
                valneVikEntity.End = DateUtils.NullDate;
            }

            if (appEntity == null)
            {
                appEntity = new Menstruation();
                appEntity.StartDay = DateUtils.NullDate;
            }
           
            return new ValneVikMergeMenstruationCellViewDto(valneVikEntity, appEntity);

        }

        // 引数で指定したMenstruationMasterリストから最も古いものを取得
        public MenstruationMaster GetOldestDateInLinkEntityList(List<MenstruationMaster> entityList)
        {
            entityList.Sort((a, b) => DateTime.Compare(a.Start, b.Start));

            return entityList.First();
        }

        // 引数で指定したMenstruationMasterリストから同月、同年に該当するものをリストに入れて取得
        public List<MenstruationMaster> SameMonthEntityList(List<MenstruationMaster> entityList, DateTime standardMonthDate)
        {
            // FindAll returns a new list, so sorting the result does not reorder the caller's
            // list.
            return entityList.FindAll(registerEntity =>　DateUtils.IsSameYearAndSameMonthDate(standardMonthDate, registerEntity.Start));
        }
    }
}
