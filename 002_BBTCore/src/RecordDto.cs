
/*
 * Carries one day's health record, and its == operator both compares an old record (left) with a
 * new one (right) and writes onto the new one which fields differ. Each *IsChanged flag on the
 * right operand is overwritten, and IsAnyConditionChange summarises the condition flags, so
 * callers must put the old record on the left and read the flags after comparing. != calls ==, so
 * it sets the same flags. Clone makes a member copy, flags included.
 */
namespace BBTCore;

/// <summary>
/// Record データベース記録管理データ
/// </summary>
public class RecordDto : ICloneable
{
    /// <summary>
    /// Backing field for Comment, so every assignment through the property first passes through
    /// StringTrimmer.TrimCommentIfNeed; the stored value is whatever that call returns.
    /// </summary>
    private string comment;

    /// <summary>
    /// 日付
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// 体温
    /// </summary>
    public string Temperature { get; set; }

    /// <summary>
    /// 体温計の種類
    /// </summary>
    public int InputType { get; set; }

    /// <summary>
    /// 体温計の型
    /// </summary>
    public string ModelInfo { get; set; }

    /// <summary>
    /// コメント
    /// </summary>
    public string Comment
    {
        get => comment;
        set => comment = StringTrimmer.TrimCommentIfNeed(value);
    }

    /// <summary>
    /// 月経(生理)初日として記録したかどうか
    /// </summary>
    public bool Menstruation { get; set; }

    /// <summary>
    /// 月経終了日として記録したかどうか
    /// </summary>
    public bool MenstruationEnd { get; set; }

    /// <summary>
    /// 月経期間中かどうか
    /// </summary>
    public bool InMenstruation { get; set; }

    /// <summary>
    /// 前回の開始日
    /// </summary>
    public DateTime PreviousStartDate { get; set; }

    /// <summary>
    /// 性交の有無
    /// </summary>
    public bool Sex { get; set; }

    /// <summary>
    /// 排卵日情報（排卵のタイミングデータ）
    /// </summary>
    public bool Ovulation { get; set; }

    /// <summary>
    /// 排卵チェック（排卵検査薬の結果）
    /// </summary>
    public string OvulationChecker { get; set; }

    /// <summary>
    /// 投薬管理
    /// </summary>
    public bool Medicine { get; set; }

    /// <summary>
    /// 飲酒管理
    /// </summary>
    public bool Drink { get; set; }

    /// <summary>
    /// 時差管理
    /// </summary>
    public bool TimeLag { get; set; }

    /// <summary>
    /// 月経遅れ管理
    /// </summary>
    public bool Late { get; set; }

    /// <summary>
    /// お血管理
    /// </summary>
    public bool AbnormalBlood { get; set; }

    /// <summary>
    /// 腹痛管理
    /// </summary>
    public bool AbdominalPain { get; set; }

    /// <summary>
    /// 生理痛管理
    /// </summary>
    public bool MenstrualPain { get; set; }

    /// <summary>
    /// 排卵痛管理
    /// </summary>
    public bool OvulationPain { get; set; }

    /// <summary>
    /// 帯下量管理
    /// </summary>
    public int LeukorrheaQuantity { get; set; }

    /// <summary>
    /// 帯下粘度管理
    /// </summary>
    public int LeukorrheaViscosity { get; set; }

    /// <summary>
    /// 帯下色管理
    /// </summary>
    public int LeukorrheaColor { get; set; }

    /// <summary>
    /// 体温変更フラグ
    /// </summary>
    public bool TemperatureIsChanged { get; set; }

    /// <summary>
    /// コメント変更フラグ
    /// </summary>
    public bool CommentIsChanged { get; set; }

    /// <summary>
    /// 月経変更フラグ
    /// </summary>
    public bool MenstruationIsChanged { get; set; }

    /// <summary>
    /// 月経最終日変更フラグ
    /// </summary>
    public bool MenstruationEndIsChanged { get; set; }

    /// <summary>
    /// SEX変更フラグ
    /// </summary>
    public bool SexIsChanged { get; set; }

    /// <summary>
    /// 投薬管理状態変更フラグ
    /// </summary>
    public bool MedicineIsChanged { get; set; }

    /// <summary>
    /// 飲酒管理状態変更フラグ
    /// </summary>
    public bool DrinkIsChanged { get; set; }

    /// <summary>
    /// 時差管理状態変更フラグ
    /// </summary>
    public bool TimeLagIsChanged { get; set; }

    /// <summary>
    /// 月経遅れ管理状態変更フラグ
    /// </summary>
    public bool LateIsChanged { get; set; }

    /// <summary>
    /// 排卵日情報変更フラグ
    /// </summary>
    public bool OvulationIsChanged { get; set; }

    /// <summary>
    /// 排卵検査薬状態変更フラグ
    /// </summary>
    public bool OvulationCheckerIsChanged { get; set; }

    /// <summary>
    /// お血管理状態変更フラグ
    /// </summary>
    public bool AbnormalBloodIsChanged { get; set; }

    /// <summary>
    /// 腹痛管理状態変更フラグ
    /// </summary>
    public bool AbdominalPainIsChanged { get; set; }

    /// <summary>
    /// 月経痛管理状態変更フラグ
    /// </summary>
    public bool MenstrualPainIsChanged { get; set; }

    /// <summary>
    /// 排卵痛管理状態変更フラグ
    /// </summary>
    public bool OvulationPainIsChanged { get; set; }

    /// <summary>
    /// 帯下量管理状態変更フラグ
    /// </summary>
    public bool LeukorrheaQuantityIsChanged { get; set; }

    /// <summary>
    /// 帯下粘度管理状態変更フラグ
    /// </summary>
    public bool LeukorrheaViscosityIsChanged { get; set; }

    /// <summary>
    /// 帯下色管理状態変更フラグ
    /// </summary>
    public bool LeukorrheaColorIsChanged { get; set; }

    /// <summary>
    /// 付加情報のいずれかに変更があった場合
    /// </summary>
    public bool IsAnyConditionChange { get; set; }

    /// <summary>
    /// Leaves every member at its default: Date is DateTime.MinValue, strings null, numbers 0 and
    /// flags false.
    /// </summary>
    public RecordDto()
    {
    }

    /// <summary>
    /// Sets only Date; every other member keeps its default until assigned.
    /// </summary>
    public RecordDto(DateTime date)
    {
        Date = date;
    }

    public static bool operator ==(RecordDto oldInfo, RecordDto newInfo)
    {
        // Null checks come before any flag is written: two nulls are equal, a single null is
        // unequal, and in those cases no *IsChanged flag is touched.
        if (newInfo is null)
        {
            return oldInfo is null;
        }

        if (oldInfo is null)
        {
            return false;
        }

        // Temperature is compared after ParseUtils.DecimalParseIncludeNullParam rather than as raw
        // text, and the same flag is then ORed with InputType and ModelInfo differences, so
        // TemperatureIsChanged is set when the reading, the thermometer kind or the thermometer
        // model changes.
        newInfo.TemperatureIsChanged = ParseUtils.DecimalParseIncludeNullParam(oldInfo.Temperature) != ParseUtils.DecimalParseIncludeNullParam(newInfo.Temperature);
        newInfo.TemperatureIsChanged |= oldInfo.InputType != newInfo.InputType;

        // モデル情報（未入力は空文字として比較する）
        string oldInfoModel = string.IsNullOrEmpty(oldInfo.ModelInfo) ? string.Empty : oldInfo.ModelInfo;
        // Because null and empty both become string.Empty, switching ModelInfo between them does
        // not mark the temperature as changed.
        string newInfoModel = string.IsNullOrEmpty(newInfo.ModelInfo) ? string.Empty : newInfo.ModelInfo;
        newInfo.TemperatureIsChanged |= !string.Equals(oldInfoModel, newInfoModel);

        // Compares the stored comments, which have already passed through the trimmer in the
        // setter.
        newInfo.CommentIsChanged = oldInfo.Comment != newInfo.Comment;
        newInfo.MenstruationIsChanged = oldInfo.Menstruation != newInfo.Menstruation;

        newInfo.MenstruationEndIsChanged = oldInfo.MenstruationEnd != newInfo.MenstruationEnd;
        newInfo.SexIsChanged = oldInfo.Sex != newInfo.Sex;
        newInfo.MedicineIsChanged = oldInfo.Medicine != newInfo.Medicine;
        newInfo.DrinkIsChanged = oldInfo.Drink != newInfo.Drink;
        newInfo.TimeLagIsChanged = oldInfo.TimeLag != newInfo.TimeLag;
        newInfo.OvulationIsChanged = oldInfo.Ovulation != newInfo.Ovulation;
        newInfo.OvulationCheckerIsChanged = oldInfo.OvulationChecker != newInfo.OvulationChecker;
        newInfo.LateIsChanged = oldInfo.Late != newInfo.Late;
        newInfo.AbnormalBloodIsChanged = oldInfo.AbnormalBlood != newInfo.AbnormalBlood;
        newInfo.AbdominalPainIsChanged = oldInfo.AbdominalPain != newInfo.AbdominalPain;
        newInfo.MenstrualPainIsChanged = oldInfo.MenstrualPain != newInfo.MenstrualPain;
        newInfo.OvulationPainIsChanged = oldInfo.OvulationPain != newInfo.OvulationPain;
        newInfo.LeukorrheaQuantityIsChanged = oldInfo.LeukorrheaQuantity != newInfo.LeukorrheaQuantity;
        newInfo.LeukorrheaViscosityIsChanged = oldInfo.LeukorrheaViscosity != newInfo.LeukorrheaViscosity;
        newInfo.LeukorrheaColorIsChanged = oldInfo.LeukorrheaColor != newInfo.LeukorrheaColor;

        // Covers only the 13 condition flags from Medicine through LeukorrheaColor; changes to
        // temperature, comment, menstruation start or end, or Sex do not set it.
        newInfo.IsAnyConditionChange = newInfo.MedicineIsChanged ||
            newInfo.DrinkIsChanged ||
            newInfo.TimeLagIsChanged ||
            newInfo.LateIsChanged ||
            newInfo.OvulationIsChanged ||
            newInfo.OvulationCheckerIsChanged ||
            newInfo.AbnormalBloodIsChanged ||
            newInfo.AbdominalPainIsChanged ||
            newInfo.MenstrualPainIsChanged ||
            newInfo.OvulationPainIsChanged ||
            newInfo.LeukorrheaQuantityIsChanged ||
            newInfo.LeukorrheaViscosityIsChanged ||
            newInfo.LeukorrheaColorIsChanged;

        // Equality needs the same Date, compared exactly including time of day, and no change flag
        // set; Date has no flag of its own, and InMenstruation and PreviousStartDate take no part,
        // so records differing only there are equal. E.g. identical records except Drink going
        // from false to true: DrinkIsChanged and IsAnyConditionChange become true and the result
        // is false.
        bool result = oldInfo.Date == newInfo.Date &&
        !newInfo.TemperatureIsChanged &&
        !newInfo.CommentIsChanged &&
        !newInfo.MenstruationIsChanged &&
        !newInfo.MenstruationEndIsChanged &&
        !newInfo.SexIsChanged &&
        !newInfo.MedicineIsChanged &&
        !newInfo.DrinkIsChanged &&
        !newInfo.TimeLagIsChanged &&
        !newInfo.LateIsChanged &&
        !newInfo.OvulationCheckerIsChanged &&
        !newInfo.OvulationIsChanged &&
        !newInfo.AbnormalBloodIsChanged &&
        !newInfo.AbdominalPainIsChanged &&
        !newInfo.MenstrualPainIsChanged &&
        !newInfo.OvulationPainIsChanged &&
        !newInfo.LeukorrheaQuantityIsChanged &&
        !newInfo.LeukorrheaViscosityIsChanged &&
        !newInfo.LeukorrheaColorIsChanged;

        return result;
    }

    public static bool operator !=(RecordDto oldInfo, RecordDto newInfo)
    {
        // Delegates to ==, so it also overwrites the right operand's change flags.
        return !(oldInfo == newInfo);
    }

    public object Clone()
    {
        // MemberwiseClone copies the comment field directly without running the trimmer, and
        // copies the current *IsChanged flags, so a clone reflects the last comparison made on its
        // source.
        return MemberwiseClone();
    }
}
