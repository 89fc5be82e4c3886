
/*
 * Maps the profile between the ValneVik payload, which holds gender, codes, flags and the birth
 * date as strings, and ProfileDto, which uses bools, enums and an area value from AreaCodeHelper.
 * Receiving parses these strings and sending rebuilds them. The code values in the two methods
 * therefore have to stay in step.
 */
namespace BBTCore
{
    /// <summary>
    /// プロフィールのDxoクラス
    /// </summary>
    public static class ProfileDxo
    {
        /// <summary>
        /// デシリアライズを行います。
        /// </summary>
        /// <param name="src">ValneVik.ReceiveProfile</param>
        /// <returns>プロフィール</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static ProfileDto Convert(ValneVikReceiveProfile src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }
            ProfileDto profileDto = new ProfileDto();

            profileDto.NickName = src.Profile.NickName;
            // Only "1" counts as female; "2", null and any other value give false. On send, false
            // is written as "2".
            profileDto.IsFemale = (src.Profile.Gender == "1");
            profileDto.BirthDate = DateUtils.StringFromDate(src.Profile.BirthDate);
            profileDto.AreaCode = AreaCodeHelper.GetAreaNameBy(src.Profile.AreaCode);
            // A null code becomes enum value 0. Any other text goes through int.Parse, which
            // throws FormatException for text that is not an integer.
            profileDto.HopeType = (ProfileDto.HopeTypeCode)(src.Profile.HopeType == null ? 0 : int.Parse(src.Profile.HopeType));
            // Only "1" gives true. Send writes false as "2", so a null received here goes back as
            // "2".
            profileDto.PermissionLicense = src.Profile.PermissionLicense == "1";
            profileDto.MaritalStatus = (ProfileDto.MaritalStatusType)(src.Profile.MaritalStatus == null ? 0 : int.Parse(src.Profile.MaritalStatus));
            profileDto.KidsNumbers = src.Profile.KidsNumbers;
            profileDto.PartnerStatus = (ProfileDto.PartnerStatusType)(src.Profile.PartnerStatus == null ? 0 : int.Parse(src.Profile.PartnerStatus));

            return profileDto;
        }

        /// <summary>
        /// シリアライズを行います。
        /// </summary>
        /// <param name="src">プロフィール</param>
        /// <returns>ValneVik.SendProfile</returns>
        public static ValneVikSendProfile Convert(ProfileDto? src)
        {
            if (src is null)
            {
                throw new ArgumentNullException();
            }

            // AreaCode holds what GetAreaNameBy returned on receive, and GetAreaCodeBy maps it
            // back.
            if (src.NickName == null || src.AreaCode == null)
            {
                throw new ArgumentException("必須項目に null 値が存在します");
            }

            ValneVikUpdateProfile ValneVikUpdateProfile = new ValneVikUpdateProfile();
            ValneVikUpdateProfile.NickName = src.NickName;
            ValneVikUpdateProfile.AreaCode = AreaCodeHelper.GetAreaCodeBy(src.AreaCode); 
            // HopeType is always sent, and 0 goes out as "0". MaritalStatus and PartnerStatus at 0
            // go out as null instead. For example, a received null MaritalStatus becomes 0 and
            // returns as null, while PartnerStatus "3" returns as "3".
            ValneVikUpdateProfile.HopeType = ((int)src.HopeType).ToString();
            ValneVikUpdateProfile.PermissionLicense = src.PermissionLicense ? "1" : "2";
            ValneVikUpdateProfile.MaritalStatus = (int)src.MaritalStatus == 0 ? null : ((int)src.MaritalStatus).ToString(); 
            ValneVikUpdateProfile.KidsNumbers = src.KidsNumbers;
            ValneVikUpdateProfile.PartnerStatus = (int)src.PartnerStatus == 0 ? null : ((int)src.PartnerStatus).ToString();
            // The date from DateUtils is written as year-month-day with dashes.
            ValneVikUpdateProfile.BirthDate = DateUtils.DateFromString(src.BirthDate).ToString("yyyy-MM-dd");
            ValneVikUpdateProfile.Gender = src.IsFemale ? "1" : "2";

            var result = new ValneVikSendProfile
            {
                Profile = ValneVikUpdateProfile
            };

            return result;
        }
    }
}
