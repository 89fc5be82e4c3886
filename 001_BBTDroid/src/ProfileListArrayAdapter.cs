/*
 * Shows one profile category per list row, in the order given by ProfileItems, taking the values
 * from ProfileData and CustomProfileData. GetView inflates a layout for each row, with a separate
 * layout for the first row, and SetContent fills it by category. The nickname row is editable:
 * edits are written back into ProfileData and raise NickNameChanged. The other rows show a label
 * and a formatted read-only value. ProfileItems and both data objects must be set before the list
 * draws.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    public class ProfileListArrayAdapter : BaseAdapter<string>
    {
        Context context;

        /// <summary>
        /// Defines the row order. Count and the indexer read it directly, so it must not be null
        /// once the adapter is attached.
        /// </summary>
        public List<ProfileActivity.ProfileCategory> ProfileItems { get; set; }

        public ProfileDto ProfileData { get; set; }
        public CustomProfileDto CustomProfileData { get; set; }
        // ニックネームが変更された場合
        public Action NickNameChanged { get; set; }
        public ProfileListArrayAdapter(Context context)
        {
            this.context = context;
        }

        public override int Count
        {
            get { return this.ProfileItems.Count; }
        }

        /// <summary>
        /// Returns the category's Description text, not the row's value.
        /// </summary>
        public override string this[int position]
        {
            get
            {
                return EnumUtils.GetEnumDescription(ProfileItems[position]);
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A new view is inflated on every call and convertView is not reused. Each call therefore
        /// sets up a fresh row, including a fresh text-change handler for the nickname field.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (position == 0)
            {
                convertView = LayoutInflater.From(this.context).Inflate(Resource.Layout.profile_list_first_item, parent, false);
            }
            else
            {
                convertView = LayoutInflater.From(this.context).Inflate(Resource.Layout.profile_list_item, parent, false);
            }
            this.SetContent(position, convertView);
            return convertView;
        }

        private void SetContent(int position, View convertView)
        {
            EditText profileValueEdit;
            if (this.ProfileItems[position] == ProfileActivity.ProfileCategory.NickName)
            {
                var profileCategoryNameTxt = (convertView.FindViewById(Resource.Id.profileCategoryNameTxt) as TextView);
                profileValueEdit = (convertView.FindViewById(Resource.Id.profileValueEdit) as EditText);
                profileCategoryNameTxt.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.NickName);
                profileValueEdit.Text = ProfileData.NickName;
                // Text is set before the handler is attached, so filling in the saved nickname
                // does not itself raise NickNameChanged. After that, every change copies the text
                // into ProfileData.
                profileValueEdit.AfterTextChanged += (a, b) =>
                {
                    ProfileData.NickName = profileValueEdit.Text;
                    NickNameChanged?.Invoke();
                };
            }

            // These views are looked up for every row but written only inside the category
            // branches below, so they are never touched for a nickname row.
            var profileCategoryName = (convertView.FindViewById(Resource.Id.profileCategoryName) as TextView);
            var profileValue = (convertView.FindViewById(Resource.Id.profileValue) as TextView);
            var chevron = (convertView.FindViewById(Resource.Id.chevron) as ImageView);

            // BirthDate, Gender and Area show the chevron. The other categories set it to
            // Invisible, which keeps its space in the layout.
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.BirthDate)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.BirthDate);
                profileValue.Text = ProfileData.BirthDate;
                chevron.Visibility = ViewStates.Visible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.Gender)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.Gender);
                // IsFemale true shows female; false shows male.
                profileValue.Text = ProfileData.IsFemale ? "女性" : "男性";
                chevron.Visibility = ViewStates.Visible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.Area)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.Area);
                profileValue.Text = ProfileData.AreaCode;
                chevron.Visibility = ViewStates.Visible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.MaritalStatus)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.MaritalStatus);
                // Default shows "--" as a not-set placeholder; any other status shows its enum
                // Description.
                profileValue.Text = ProfileData.MaritalStatus == ProfileDto.MaritalStatusType.Default ? "--" : EnumUtils.GetEnumDescription(ProfileData.MaritalStatus);
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.MarriageDate)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.MarriageDate);
                // DateUtils.NullDate is the not-set value and shows "--"; other dates are
                // formatted by DateUtils.StringFromDate.
                profileValue.Text = CustomProfileData.MarriageDate == DateUtils.NullDate ? "--" : DateUtils.StringFromDate(CustomProfileData.MarriageDate);
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.PartnerStatus)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.PartnerStatus);
                // Default shows "--", NoHave shows "none", and every other value shows "present".
                profileValue.Text = ProfileData.PartnerStatus == ProfileDto.PartnerStatusType.Default ||
                ProfileData.PartnerStatus == ProfileDto.PartnerStatusType.Default
                    ? "--" : ProfileData.PartnerStatus == ProfileDto.PartnerStatusType.NoHave ? "なし" : "あり";
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.ChildStatus)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.ChildStatus);
                // Default shows "--", Yes shows "present", and any other value shows "none".
                profileValue.Text = CustomProfileData.Child == CustomProfileDto.ChildStatusCode.Default
                    ? "--" : CustomProfileData.Child == CustomProfileDto.ChildStatusCode.Yes ? "あり" : "なし";
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.KidNumber)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.KidNumber);
                // Shows the count with a people suffix, so 2 becomes "2人".
                profileValue.Text = ProfileData.KidsNumbers.ToString() + "人";
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.OutpatientStatus)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.OutpatientStatus);
                // Only NO shows "not attending"; every other value shows "attending".
                profileValue.Text = CustomProfileData.OutpatientStatus == CustomProfileDto.OutpatientStatusCode.NO ? "通院していない" : "通院している";
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.PregnancyStartDate)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.PregnancyStartDate);
                // Same NullDate rule as the marriage date, applied here to HopePregnancyStartDate
                // and below to DesiredPregnancyTime.
                profileValue.Text = CustomProfileData.HopePregnancyStartDate == DateUtils.NullDate ? "--" : DateUtils.StringFromDate(CustomProfileData.HopePregnancyStartDate);
                chevron.Visibility = ViewStates.Invisible;
            }
            if (ProfileItems[position] == ProfileActivity.ProfileCategory.DesiredPregnancyDate)
            {
                profileCategoryName.Text = EnumUtils.GetEnumDescription(ProfileActivity.ProfileCategory.DesiredPregnancyDate);
                profileValue.Text = CustomProfileData.DesiredPregnancyTime == DateUtils.NullDate ? "--" : DateUtils.StringFromDate(CustomProfileData.DesiredPregnancyTime);
                chevron.Visibility = ViewStates.Invisible;
            }
        }
    }
}
