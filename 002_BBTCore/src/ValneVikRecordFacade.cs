using System;
using System.Collections.Generic;

namespace BBTCore;

/// <summary>
/// A linked user's day records and period starts. Each change goes to the service first, then the
/// service's data is pulled back into both databases by SyncData, so the screens read what the
/// service holds.
/// </summary>
public class ValneVikRecordFacade : ValneVikFacade
{
    public ValneVikRecordFacade(IValneVikInfoDao dao) : base(dao)
    {
    }

    /// <summary>
    /// Sends the parts of a day that its change flags mark (set by comparing it with the record
    /// as loaded, RecordDto ==); empty parts are deleted on the service. The values are checked by
    /// the caller.
    /// </summary>
    public ValneVikExecuteResult SaveRecord(bool isValidNetwork, RecordDto editData)
    {
        var day = editData.Date;
        var sends = new List<Func<BaseValneVikReceive>>();
        if (editData.TemperatureIsChanged)
        {
            sends.Add(() => editData.Temperature == ""
                ? valneVikLogic.DeleteData<BbtMaster>(new ValneVikDelete { Version = ValneVikApiUrlCreator.Version.V1, DateList = new[] { day } })
                : valneVikLogic.SaveData<BbtMaster>(BbtMasterDxo.Convert(new List<BbtMaster>
                {
                    new BbtMaster { RecordDate = day, Bbt = ParseUtils.DecimalParse(editData.Temperature), InputType = editData.InputType, ModelInfo = editData.ModelInfo },
                })));
        }

        if (editData.MenstruationIsChanged)
        {
            var period = new List<MenstruationMaster> { new MenstruationMaster { Start = day, End = DateUtils.NullDate } };
            sends.Add(() => editData.Menstruation
                ? valneVikLogic.SaveData<MenstruationMaster>(MenstruationMasterDxo.Convert(period))
                : valneVikLogic.DeleteData<MenstruationMaster>(MenstruationMasterDxo.ConvertToValneVikDeleteBy(period)));
        }

        // The end day belongs to the latest period that started before the day.
        if (editData.MenstruationEndIsChanged)
        {
            var start = editData.PreviousStartDate;
            sends.Add(() => valneVikLogic.UpdateMenstruationData(new ValneVikSendMenstruationUpdate
            {
                Start = start,
                NewMens = new ValneVikMenstruation { Start = start, End = editData.MenstruationEnd ? day : DateUtils.NullDate },
            }));
        }

        if (editData.IsAnyConditionChange || editData.SexIsChanged)
        {
            var condition = new Condition
            {
                Day = day, MedicineFlag = editData.Medicine, DrinkFlag = editData.Drink, TimeFlag = editData.TimeLag, LateFlag = editData.Late,
                OvulationFlg = editData.Ovulation, OvulationChecker = editData.OvulationChecker, AbnormalBloodFlag = editData.AbnormalBlood,
                AbdominalPainFlag = editData.AbdominalPain, MenstrualPainFlag = editData.MenstrualPain, OvulationPainFlag = editData.OvulationPain,
                LeukorrheaQuantity = editData.LeukorrheaQuantity, LeukorrheaViscosity = editData.LeukorrheaViscosity, LeukorrheaColor = editData.LeukorrheaColor,
            };
            var dailyEvent = DailyEventMasterDxo.ConvertToValneVikSendDailyEvent(DailyHealthMasterDxo.Convert(new List<Condition> { condition }),
                new List<DailyPlanMaster> { new DailyPlanMaster { RecordDate = day, Sex = editData.Sex } });
            // Flags that are set are entered, the others are deleted one property at a time.
            DailyEventMasterDxo.SeparateUpdateDeleteList(dailyEvent, out var update, out var delete);
            if (update.EventDataList.Length > 0)
            {
                sends.Add(() => valneVikLogic.SaveData<DailyEventMaster>(update));
            }

            if (delete.EventDataList.Length > 0)
            {
                sends.Add(() => valneVikLogic.DeleteDailyEventData(delete));
            }
        }

        if (editData.CommentIsChanged)
        {
            sends.Add(() => editData.Comment == ""
                ? valneVikLogic.DeleteData<DailyMemoMaster>(new ValneVikDelete { DateList = new[] { day } })
                : valneVikLogic.SaveData<DailyMemoMaster>(DailyMemoMasterDxo.Convert(new List<DailyMemoMaster> { new DailyMemoMaster { RecordDate = day, Memo = editData.Comment } })));
        }

        return SendAndSync(isValidNetwork, sends);
    }

    /// <summary>
    /// Enters a period start, or moves oldData's start to registDay keeping its end when it still
    /// follows the new start. A start the service already holds is refused.
    /// </summary>
    public ValneVikExecuteResult SaveMenstruation(bool isValidNetwork, DateTime registDay, MenstruationListDto? oldData)
    {
        if (menstruationMasterLogic.Exists(registDay))
        {
            return ValneVikExecuteResult.RegisterTargetMenstruationIsExist;
        }

        var sends = new List<Func<BaseValneVikReceive>>();
        if (oldData == null)
        {
            sends.Add(() => valneVikLogic.SaveData<MenstruationMaster>(MenstruationMasterDxo.Convert(new List<MenstruationMaster>
            {
                new MenstruationMaster { Start = registDay, End = DateUtils.NullDate },
            })));
        }
        else
        {
            sends.Add(() => valneVikLogic.UpdateMenstruationData(new ValneVikSendMenstruationUpdate
            {
                Start = oldData.StartDate,
                NewMens = new ValneVikMenstruation { Start = registDay, End = oldData.EndDate >= registDay ? oldData.EndDate : DateUtils.NullDate },
            }));
        }

        return SendAndSync(isValidNetwork, sends);
    }

    public ValneVikExecuteResult DeleteMenstruation(bool isValidNetwork, DateTime deleteDay)
    {
        var period = new List<MenstruationMaster> { new MenstruationMaster { Start = deleteDay } };
        return SendAndSync(isValidNetwork, new List<Func<BaseValneVikReceive>>
        {
            () => valneVikLogic.DeleteData<MenstruationMaster>(MenstruationMasterDxo.ConvertToValneVikDeleteBy(period)),
        });
    }

    /// <summary>
    /// Runs the calls in order and stops at the first failure; after all succeed, the service's
    /// data and forecasts are pulled.
    /// </summary>
    private ValneVikExecuteResult SendAndSync(bool isValidNetwork, List<Func<BaseValneVikReceive>> sends)
    {
        if (!isValidNetwork)
        {
            return ValneVikExecuteResult.NetworkError;
        }

        foreach (var send in sends)
        {
            var receive = send();
            // No reply at all counts as the unknown error, as ValneVikLogic's typed replies do.
            var result = receive == null ? ValneVikExecuteResult.UnknownError : ValneVikResultHandler.GetResult(receive.ErrorCode, receive.ErrorDescription);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }
        }

        return SyncData(true, null, null, null);
    }
}
