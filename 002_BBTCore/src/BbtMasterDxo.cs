/*
 * Copies basal temperature records field by field between three shapes: local Temperature rows,
 * BbtMaster, and the ValneVik receive and send entities. Temperature and BbtMaster convert both
 * ways through ConvertToTemperatureBy and Convert(List<Temperature>). ValneVik data enters only as
 * BbtMaster and leaves through Convert(List<BbtMaster>), which hands each element to the private
 * single-item Convert. Every converter keeps element order and copies the same four values:
 * temperature, date, input type and model info.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// Converters between the local Temperature table, BbtMaster and the ValneVik send and receive
    /// shapes; every public converter rejects a null list.
    /// </summary>
    public static class BbtMasterDxo
    {
        /// <summary>
        /// 体温(BbtMaster)から画面で扱うローカルDBエンティティ(Temperature)へ変換する
        /// </summary>
        /// <param name="src">変換対象のBbtMasterのリスト</param>
        /// <returns>画面で扱うローカルDBエンティティ(Temperature)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<Temperature> ConvertToTemperatureBy(List<BbtMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            var result = new List<Temperature>();
            // An empty list gives an empty list; Day takes RecordDate and BasalBodyTemperature
            // takes Bbt, the reverse of Convert(List<Temperature>).
            foreach (var bbt in src)
            {
                result.Add(new Temperature
                {
                    Day = bbt.RecordDate,
                    BasalBodyTemperature = bbt.Bbt,
                    InputType = bbt.InputType,
                    ModelInfo = bbt.ModelInfo,
                });
            }

            return result;
        }

        /// <summary>
        /// ValneVik受信体温を扱うエンティティ(ValneVikReceiveBbt)から、
        /// ValneVik体温を扱うエンティティ(BbtMaster)へ変換する
        /// </summary>
        /// <param name="src">ValneVik受信体温を扱うエンティティ(ValneVikReceiveBbt)</param>
        /// <returns>ValneVik体温を扱うエンティティ(BbtMaster)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<BbtMaster> Convert(ValneVikReceiveBbt src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }
            // A response carrying an error code is rejected, so callers must check ErrorCode
            // before converting.
            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            var dstList = new List<BbtMaster>();
            // A null data array is treated as no records and yields an empty list rather than an
            // exception.
            if (src.BbtDataList != null)
            {
                for (var i = 0; i < src.BbtDataList.Length; i++)
                {
                    var bbt = src.BbtDataList[i];
                    var dst = new BbtMaster()
                    {
                        Bbt = bbt.Bbt,       // 体温
                        RecordDate = bbt.Date, // 計測日
                        InputType = bbt.InputType, // 入力手段
                        ModelInfo = bbt.ModelInfo, // モデル情報
                    };
                    dstList.Add(dst);
                }
            }

            return dstList;
        }

        /// <summary>
        /// ValneVik送信体温を扱うエンティティ(ValneVikSendBbt)へ変換する
        /// </summary>
        /// <param name="src">変換対象のBbtMasterのリスト</param>
        /// <returns>ValneVik送信体温を扱うエンティティ(ValneVikSendBbt)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static ValneVikSendBbt Convert(List<BbtMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            var dst = new ValneVikSendBbt();
            var len = src.Count;
            // With zero input records BbtDataList is never assigned and keeps whatever
            // ValneVikSendBbt starts with; otherwise the array has one slot per record, in input
            // order.
            if (len > 0)
            {
                dst.BbtDataList = new ValneVikBbt[len];
                for (var i = 0; i < len; i++)
                {
                    dst.BbtDataList[i] = Convert(src[i]);
                }
            }
            return dst;
        }

        /// <summary>
        /// BbtMasterからValneVikBbtへ変換する
        /// </summary>
        /// <param name="src">変換対象のBbtMaster</param>
        /// <returns>ValneVikBbt</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static ValneVikBbt Convert(BbtMaster src)
        {
            // A null element inside the list lands here and raises ArgumentNullException for the
            // whole batch.
            if (src == null)
            {
                throw new ArgumentNullException();
            }
            return new ValneVikBbt()
            {
                Bbt = src.Bbt,       // 体温
                Date = src.RecordDate, // 計測日
                InputType = src.InputType, // 入力手段
                ModelInfo = src.ModelInfo, // モデル情報
            };
        }

        /// <summary>
        /// 画面で扱うローカルDBエンティティ(Temperature)から体温(BbtMaster)へ変換する
        /// </summary>
        /// <param name="src">変換対象のTemperatureのリスト</param>
        /// <returns> 体温(BbtMaster)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<BbtMaster> Convert(List<Temperature> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // ConvertAll returns a new list of the same length and order, so three Temperature
            // rows give three BbtMaster items.
            return src.ConvertAll(localEntity => new BbtMaster()
            {
                RecordDate = localEntity.Day,
                Bbt = localEntity.BasalBodyTemperature,
                InputType = localEntity.InputType,
                ModelInfo = localEntity.ModelInfo,
            });
        }
    }
}
