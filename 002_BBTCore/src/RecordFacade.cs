/*
 * Loads and saves one day's record: temperature, menstruation start, condition flags and comment.
 * LoadDataWithDate merges the separate stores into a RecordDto and fills defaults where a store
 * has nothing for the date. SaveData writes each part back in one transaction. When the DTO holds
 * a part's empty value, that part's row is deleted.
 */
using System;

namespace BBTCore;

public class RecordFacade
{
    public TemperatureLogic temperatureLogic = new TemperatureLogic();
    public MenstruationLogic menstruationLogic = new MenstruationLogic();
    public MenstruationMasterLogic menstruationMasterLogic = new MenstruationMasterLogic();
    public ConditionLogic conditionLogic = new ConditionLogic();
    public CommentLogic commentLogic = new CommentLogic();

    #region[Enum]

    public enum Result
    {
        InvalidTemperature,
        InvalidTemperatureStyle,
        InvalidDay,
        Success,
    }

    public enum BtnType
    {
        MenstuationBtn,
        SexBtn,
        MedicineBtn,
        DrinkBtn,
        TimeLagBtn,
        LateBtn,
        Temperature,
        Comment,
        OvulationBtn,
        AbnormalBloodBtn,
        AbdominalPainBtn,
        MenstrualPainBtn,
        OvulationPainBtn,
    }

    #endregion

    #region public

    /// <summary>
    /// A missing temperature row or comment row is replaced by a new default object, so the DTO
    /// gets an empty string rather than null for both.
    /// </summary>
    public RecordDto LoadDataWithDate(DateTime targetDate)
    {
        RecordDto recordDto = new RecordDto(targetDate);
        Temperature temperatureData = temperatureLogic.Get(targetDate);
        if (temperatureData == null)
        {
            temperatureData = new Temperature();
        }

        // A stored reading of 0 is treated as no reading and shown as an empty string. SaveData
        // deletes the row when Temperature is empty, so both cases end up with no stored row.
        if (temperatureData.BasalBodyTemperature == 0)
        {
            recordDto.Temperature = "";
        }
        else
        {
            recordDto.Temperature = temperatureData.ParseString();
        }

        recordDto.InputType = temperatureData.InputType;
        // An empty model string is normalised to null.
        recordDto.ModelInfo = string.IsNullOrEmpty(temperatureData.ModelInfo) ? null : temperatureData.ModelInfo;
        recordDto.Menstruation = menstruationLogic.Exists(targetDate);
        // When GetPeriod returns a record for the date, the day is marked as in menstruation.
        // MenstruationEnd is true only when an end date is set and equals the date.
        var masterData = menstruationMasterLogic.GetPeriod(targetDate);
        if (masterData != null)
        {
            recordDto.MenstruationEnd = masterData.End != DateUtils.NullDate && targetDate == masterData.End;
            recordDto.InMenstruation = true;
        }

        // The previous record's end also counts. If the date equals that end, the day is marked as
        // both in menstruation and the end, even when GetPeriod found nothing. PreviousStartDate
        // is set whenever a previous record exists.
        var prevData = menstruationMasterLogic.GetPreviousDate(targetDate);
        if (prevData != null)
        {
            recordDto.PreviousStartDate = prevData.Start;
            if (prevData.End != DateUtils.NullDate && recordDto.Date == prevData.End)
            {
                recordDto.MenstruationEnd = true;
                recordDto.InMenstruation = true;
            }
        }

        Condition conditionData = conditionLogic.Get(targetDate);
        if (conditionData != null)
        {
            recordDto.Medicine = conditionData.MedicineFlag;
            recordDto.Drink = conditionData.DrinkFlag;
            recordDto.TimeLag = conditionData.TimeFlag;
            recordDto.Late = conditionData.LateFlag;
            recordDto.Sex = conditionData.SexFlag;
            recordDto.Ovulation = conditionData.OvulationFlg;
            // OvulationChecker is kept only while the ovulation flag is set. Otherwise it is
            // cleared to null.
            if (recordDto.Ovulation)
            {
                recordDto.OvulationChecker = conditionData.OvulationChecker;
            }
            else
            {
                recordDto.OvulationChecker = null;
            }

            recordDto.AbnormalBlood = conditionData.AbnormalBloodFlag;
            recordDto.AbdominalPain = conditionData.AbdominalPainFlag;
            recordDto.MenstrualPain = conditionData.MenstrualPainFlag;
            recordDto.OvulationPain = conditionData.OvulationPainFlag;
            recordDto.LeukorrheaQuantity = conditionData.LeukorrheaQuantity;
            recordDto.LeukorrheaViscosity = conditionData.LeukorrheaViscosity;
            recordDto.LeukorrheaColor = conditionData.LeukorrheaColor;
        }
        else
        {
            // With no condition row, every flag is false and the three leukorrhea values are 0.
            // These are the same values that make SaveData delete the row.
            recordDto.Medicine = false;
            recordDto.Drink = false;
            recordDto.TimeLag = false;
            recordDto.Late = false;
            recordDto.Sex = false;
            recordDto.Ovulation = false;
            recordDto.OvulationChecker = null;
            recordDto.AbnormalBlood = false;
            recordDto.AbdominalPain = false;
            recordDto.MenstrualPain = false;
            recordDto.OvulationPain = false;
            recordDto.LeukorrheaQuantity = 0;
            recordDto.LeukorrheaViscosity = 0;
            recordDto.LeukorrheaColor = 0;
        }

        Comment commentData = commentLogic.Get(targetDate);
        if (commentData == null)
        {
            commentData = new Comment();
        }

        if (commentData.CommentRecord == null)
        {
            recordDto.Comment = "";
        }
        else
        {
            recordDto.Comment = commentData.CommentRecord;
        }

        return recordDto;
    }

    /// <summary>
    /// Each part is saved or deleted on its own terms, and all four are committed together at the
    /// end. The method returns true on every path that reaches a return.
    /// </summary>
    public bool SaveData(RecordDto editData)
    {
        using (var scope = new TransactionScope())
        {
            /*体温数据保存*/
            if (editData.Temperature == "")
            {
                // An empty string deletes the day's temperature. Any other text goes to
                // SaveOrEditWithCheck, with the date converted to a string.
                temperatureLogic.Delete(editData.Date);
            }
            else
            {
                temperatureLogic.SaveOrEditWithCheck(DateUtils.StringFromDate(editData.Date), editData.Temperature,
                    editData.InputType, editData.ModelInfo);
            }

            /*生理数据保存*/
            if (!editData.Menstruation)
            {
                menstruationLogic.Delete(editData.Date);
            }
            else
            {
                menstruationLogic.SaveOrEdit(editData.Date);
            }

            /*conditionデータ保存*/
            if (!editData.Medicine && !editData.TimeLag && !editData.Late && !editData.Drink && !editData.Sex &&
                !editData.Ovulation && !editData.AbnormalBlood && !editData.AbdominalPain && !editData.MenstrualPain &&
                !editData.OvulationPain &&
                editData.LeukorrheaQuantity == 0 && editData.LeukorrheaViscosity == 0 && editData.LeukorrheaColor == 0)
            {
                // The row is deleted only when every flag is false and all three leukorrhea values
                // are 0. Any single set value keeps the whole row. OvulationChecker plays no part
                // in this test.
                conditionLogic.Delete(editData.Date);
            }
            else
            {
                conditionLogic.SaveOrEdit(editData.Date, editData.Medicine, editData.Drink, editData.TimeLag,
                    editData.Late, editData.Sex, editData.Ovulation, editData.OvulationChecker,
                    editData.AbnormalBlood, editData.AbdominalPain, editData.MenstrualPain, editData.OvulationPain,
                    editData.LeukorrheaQuantity, editData.LeukorrheaViscosity, editData.LeukorrheaColor);
            }

            /*コメントデータ保存*/
            if (editData.Comment == "")
            {
                commentLogic.Delete(editData.Date);
            }
            else
            {
                commentLogic.SaveOrEditWithCheck(DateUtils.StringFromDate(editData.Date), editData.Comment);
            }

            scope.Commit();
        }

        return true;
    }

    #endregion
}
