/*
 * Holds one customer's profile and gives it value equality: == compares every property one by one,
 * != negates it, and Clone makes a member copy. Null operands are checked before any property is
 * read, so two null references are equal and null against a non-null profile is unequal. The
 * nested enums give the allowed codes for the hope, marital and partner properties.
 */
using System.ComponentModel;

namespace BBTCore;

/// <summary>
/// Profile お客様情報管理データ
/// </summary>

public class ProfileDto : ICloneable
{
    /// <summary>
    /// ５文字以内のニックネーム
    /// </summary>
    public string NickName { get; set; }
    /// <summary>
    /// 女性FLG
    /// </summary>
    public bool IsFemale { get; set; }        // Default 0
    /// <summary>
    /// 生年月日
    /// </summary>
    public string BirthDate { get; set; }
    /// <summary>
    /// 住まいの地域コード
    /// </summary>
    public string AreaCode { get; set; }
    /// <summary>
    /// 現在の希望
    /// </summary>
    public HopeTypeCode HopeType { get; set; }        // Default 0
    /// <summary>
    /// 利用許諾への同意
    /// </summary>
    public bool PermissionLicense { get; set; }     // Default 0
    /// <summary>
    /// 配偶者有無の状態
    /// </summary>
    public MaritalStatusType MaritalStatus { get; set; }   // Default 0
    /// <summary>
    /// 子供の人数
    /// </summary>
    public int KidsNumbers { get; set; }
    /// <summary>
    /// Uses PartnerStatusType, whose value 0 is Default, so a new profile starts at Default here.
    /// </summary>
    public PartnerStatusType PartnerStatus { get; set; }   // Default 0

    public enum HopeTypeCode
    {
        Undefine = 0,
        BirthControl = 1,
        Pregnancy = 2,
        DuringPregnancy = 3,
    }

    public enum MaritalStatusType
    {
        /// <summary>
        /// Each marital code carries a Japanese label in a Description attribute, which can be read
        /// through reflection; the System.ComponentModel import exists for these, and the other two
        /// enums have no labels.
        /// </summary>
        [Description("未設定")]
        Default = 0,
        [Description("未婚")]
        NonWedlock = 1,
        [Description("既婚")]
        Wedlock = 2,
        [Description("離死別（過去に結婚していた）")]
        Divorce = 3,
        [Description("婚約中")]
        Engaged = 4
    }

    public enum PartnerStatusType
    {
        Default = 0,
        NoHave = 1,
        Have = 2,
        HaveSweetheart = 3
    }

    public static bool operator ==(ProfileDto lhs, ProfileDto rhs)
    {
        bool leftNull = lhs is null;
        bool rightNull = rhs is null;

        if (leftNull && rightNull) return true;
        if (leftNull && !rightNull) return false;
        if (!leftNull && rightNull) return false;

        // Every comparison runs and is ORed into one flag rather than returning early, so the
        // result is true only when all nine properties match; strings compare by content and enums
        // by numeric value.
        bool isNotEqual = false;
        isNotEqual |= lhs.NickName != rhs.NickName;
        isNotEqual |= lhs.IsFemale != rhs.IsFemale;
        isNotEqual |= lhs.BirthDate != rhs.BirthDate;
        isNotEqual |= lhs.AreaCode != rhs.AreaCode;
        isNotEqual |= lhs.HopeType != rhs.HopeType;
        isNotEqual |= lhs.PermissionLicense != rhs.PermissionLicense;
        isNotEqual |= lhs.MaritalStatus != rhs.MaritalStatus;
        isNotEqual |= lhs.KidsNumbers != rhs.KidsNumbers;
        isNotEqual |= lhs.PartnerStatus != rhs.PartnerStatus;
        return !isNotEqual;
    }

    public static bool operator !=(ProfileDto lhs, ProfileDto rhs)
    {
        return !(lhs == rhs);
    }

    public object Clone()
    {
        // MemberwiseClone copies each property value; all are strings, bools, ints or enums, so
        // reassigning a property on the copy leaves the original unchanged.
        return MemberwiseClone();
    }
}
