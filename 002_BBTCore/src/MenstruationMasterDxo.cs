/*
 * Converts menstruation records between MenstruationMaster, Menstruation and the ValneVik receive,
 * send and delete payloads. Receive and send copy both Start and End. The conversions to
 * Menstruation and to the delete payload use only Start. Each public method throws
 * ArgumentNullException for a null argument, and the receive conversion also throws
 * ArgumentException when ErrorCode is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    /// 月経のDxoクラス
    /// </summary>
    public static class MenstruationMasterDxo
    {
        public static List<Menstruation> ConvertToMenstruationBy(List<MenstruationMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            List<Menstruation> result = [];

            // End is not carried over: each record gives one Menstruation with only StartDay, in
            // list order.
            foreach (var item in src)
            {
                result.Add(new Menstruation
                { 
                    StartDay = item.Start,
                });
            }

            return result;
        }

        /// <summary>
        /// ValneVik.ReceiveMenstruationからMenstruationMasterリストに変換
        /// </summary>
        /// <param name="src">ValneVik.ReceiveMenstruation</param>
        /// <returns>MenstruationMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<MenstruationMaster> Convert(ValneVikReceiveMenstruation src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            List<MenstruationMaster> result = new();
            // A null MensDataList gives an empty list.
            if (src.MensDataList != null)
            {
                int Length = src.MensDataList.Length;

                for (int i = 0; i < Length; i++)
                {
                    var srcdata = src.MensDataList[i];

                    MenstruationMaster mensMaster = new()
                    {
                        Start = srcdata.Start,
                        End = srcdata.End
                    };
                    result.Add(mensMaster);
                }
            }

            return result;
        }

        /// <summary>
        /// List<MenstruationMaster> ValneVik.SendMenstruation に変換します
        /// </summary>
        /// <param name="src">月経</param>
        /// <returns>ValneVik.SendMenstruation</returns>
        /// <exception cref="ArgumentNullException">引数がNull</exception>
        public static ValneVikSendMenstruation Convert(List<MenstruationMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            ValneVikSendMenstruation result = new();
            int length = src.Count;
            // An empty list leaves MensDataList unassigned.
            if (length > 0)
            {
                result.MensDataList = new ValneVikMenstruation[length];
                for (int i = 0; i < length; i++)
                {
                    // This resolves to the private overload, which throws for a null element.
                    result.MensDataList[i] = Convert(src[i]);
                }
            }

            return result;
        }

        private static ValneVikMenstruation Convert(MenstruationMaster src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            return new ValneVikMenstruation()
            {
                Start = src.Start,
                End = src.End,
            };
        }

        /// <summary>
        /// List<MenstruationMaster> ValneVik.MenstruationDth.ValneVikDeleteに変換
        /// </summary>
        /// <param name="src">List<MenstruationMaster></param>
        /// <returns>ValneVik.MenstruationDth.ValneVikDelete</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static ValneVikDelete ConvertToValneVikDeleteBy(List<MenstruationMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // Deletion identifies periods by start date alone. For example, records starting on D1
            // and D2 give DateList [D1, D2] whatever their End dates.
            List<DateTime> dates = src.ConvertAll(mensMaster => mensMaster.Start);

            return new ValneVikDelete()
            {
                DateList = dates.ToArray(),
            };
        }
    }

}
