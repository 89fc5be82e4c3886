/*
 * Converts two ValneVik payloads about past cycles into lists: fertile-day possibilities become
 * PastPregnancyPossibleMaster, and past ovulation dates become PastOvulationMaster. Both methods
 * throw ArgumentNullException for null input and ArgumentException when ErrorCode is set. Both
 * return an empty list when the payload's list is null.
 */
namespace BBTCore ;

/// <summary>
/// 過去妊娠しやすいタイミング算出情報のDxoクラス
/// </summary>
public static class PastExpectedMasterDxo
{
    /// <summary>
    /// ValneVik.ReceivePregnancyPossibleRangeから
    /// PastPregnancyPossibleMasterリストに変換
    /// </summary>
    /// <param name="src">ValneVik.ReceivePregnancyPossibleRange</param>
    /// <returns>
    /// List<PastPregnancyPossibleMaster>
    /// </returns>
    /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
    /// <exception cref="ArgumentException">ArgumentException</exception>
    public static List<PastPregnancyPossibleMaster> ConvertPregnancyPossible(ValneVikReceivePregnancyPossibleRange src)
    {
        if (src == null)
        {
            throw new ArgumentNullException();
        }

        if (src.ErrorCode != null)
        {
            throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
        }

        List<PastPregnancyPossibleMaster> result = [];
        if (src.PregnancyPossibleList != null)
        {
            int Length = src.PregnancyPossibleList.Length;

            // Gives one entry per element in payload order, copying the date and its
            // PregnancyPossible value unchanged.
            for (int i = 0; i < Length; i++)
            {
                var srcdata = src.PregnancyPossibleList[i];

                PastPregnancyPossibleMaster pastPregnancyPossibleMaster = new()
                {
                    Date = srcdata.Date,
                    PregnancyPossible = srcdata.PregnancyPossible,
                };
                result.Add(pastPregnancyPossibleMaster);
            }
        }

        return result;
    }

    /// <summary>
    /// ValneVik.ReceiveExpectedOvulationから
    /// PastOvulationMasterリストに変換
    /// </summary>
    /// <param name="src">ValneVik.ReceiveExpectedOvulation</param>
    /// <returns>
    /// List<PastOvulationMaster>
    /// </returns>
    /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
    /// <exception cref="ArgumentException">ArgumentException</exception>
    public static List<PastOvulationMaster> ConvertOvulation(ValneVikReceiveExpectedOvulation src)
    {
        if (src == null)
        {
            throw new ArgumentNullException();
        }

        if (src.ErrorCode != null)
        {
            throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
        }

        List<PastOvulationMaster> result = new();
        if (src.OvulationList != null)
        {
            int Length = src.OvulationList.Length;

            for (int i = 0; i < Length; i++)
            {
                var srcdata = src.OvulationList[i];

                // Each OvulationList element is assigned directly as the date, so the result has
                // one entry per listed ovulation. ExpectedMasterDxo reads only the first element
                // of this same payload type, whereas every element is kept here.
                PastOvulationMaster pastOvulationMaster = new()
                {
                    OvulationDate = srcdata,
                };
                result.Add(pastOvulationMaster);
            }
        }

        return result;
    }
}
