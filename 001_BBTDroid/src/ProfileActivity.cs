/*
 * Loads the linked user's profile, custom profile, purpose options and chosen purposes from the
 * service on a background task, then shows them in two lists where the user can edit the profile
 * and toggle purposes. LoadProfile keeps copies of what it loaded in loadedProfile and
 * loadedPurpose. SaveProfile compares the adapters' current data with those copies and sends only
 * what differs, profile first and purposes after. Every failure, including a missing network, goes
 * through ShowProfileError to one dialog whose result reaches OnCreateDialog inside a Bundle.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// ルナルナIDのプロフィールと利用目的。サーバーから取得して表示し、ニックネームと利用目的の変更を保存する。
    /// </summary>
    [Activity(Name = "bbt.droid.ProfileActivity", Label = "@string/valnevik_category_profile_edit", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ProfileActivity : BaseActivity
    {
        /// <summary>
        /// Rows of the profile list. LoadProfile hands every value to the adapter in Enum.GetValues
        /// order, which for these default-numbered members is declaration order. Each member
        /// carries a Description string.
        /// </summary>
        public enum ProfileCategory
        {
            [Description("ニックネーム")]
            NickName,
            [Description("生年月日")]
            BirthDate,
            [Description("性別")]
            Gender,
            [Description("お住まいの地域")]
            Area,
            [Description("婚姻状況")]
            MaritalStatus,
            [Description("結婚日")]
            MarriageDate,
            [Description("パートナーの有無")]
            PartnerStatus,
            [Description("子どもの有無")]
            ChildStatus,
            [Description("子どもの人数")]
            KidNumber,
            [Description("通院状況")]
            OutpatientStatus,
            [Description("妊娠を希望する時期")]
            PregnancyStartDate,
            [Description("希望の妊娠時期")]
            DesiredPregnancyDate,
        }

        /// <summary>
        /// Dialog id for the profile error dialog. The failing ValneVikExecuteResult travels to
        /// OnCreateDialog as an int under ResultArgsKey.
        /// </summary>
        const int ProfileErrorId = 10002;
        const string ResultArgsKey = "result";

        ProfileListArrayAdapter profileAdapter;
        PurposeListAdapter purposeAdapter;
        /// <summary>
        /// Baselines taken at load time. They stay null until LoadProfile succeeds, and SaveProfile
        /// uses that to tell there is nothing to compare.
        /// </summary>
        ProfileDto loadedProfile;
        PurposeDto loadedPurpose;
        ProgressDialog progressDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.profile);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);

            // Not cancelable, so the user cannot dismiss it and act on the screen while a request
            // runs. Each task dismisses it on the UI thread.
            progressDialog = new ProgressDialog(this);
            progressDialog.SetMessage(GetString(Resource.String.progress_dialog));
            progressDialog.SetCancelable(false);

            profileAdapter = new ProfileListArrayAdapter(this);
            purposeAdapter = new PurposeListAdapter(this);

            // e.Position indexes the full list of purpose options, while purposeData holds only
            // the purposes that have a status, so the option's name is looked up there. Example:
            // tapping an option with no entry adds it with Status true, and tapping it again flips
            // it to false.
            FindViewById<ListView>(Resource.Id.purpose_list).ItemClick += (sender, e) =>
            {
                // タップした目的のチェックを反転する
                var name = purposeAdapter.purposeItem.PurposeItems[e.Position].Name;
                var purpose = purposeAdapter.purposeData.Purposes.FirstOrDefault(p => p.Name == name);
                if (purpose == null)
                {
                    purposeAdapter.purposeData.Purposes.Add(new Purpose { Name = name, Status = true });
                }
                else
                {
                    purpose.Status = !purpose.Status;
                }
                // The list is redrawn so the check shows the new state. Nothing is sent until
                // save.
                purposeAdapter.NotifyDataSetChanged();
            };

            FindViewById<Button>(Resource.Id.profile_info_question).Click += delegate
            {
                var dialog = new ProfileInfoQuestionDialog(this);
                dialog.ClickClose += (sender, e) => dialog.Dismiss();
                dialog.Show();
            };

            FindViewById<Button>(Resource.Id.profile_save).Click += delegate
            {
                SaveProfile();
            };

            LoadProfile();
        }

        void LoadProfile()
        {
            // Without a network no request is tried, and the error dialog shows the network
            // result.
            if (!NetworkInfoManager.IsValidNetworkStatus(ApplicationContext))
            {
                ShowProfileError(ValneVikExecuteResult.NetworkError);
                return;
            }

            var logic = new ValneVikLogic(SharedPreferencesManager.GetClientToken(ApplicationContext));
            progressDialog.Show();
            Task.Run(() =>
            {
                // The four requests run in order, each only when the previous one succeeded.
                // result therefore ends as the first failure, or as success when all four worked;
                // the data after a failure stays null.
                ValneVikReceiveProfile profile = logic.GetProfileData();
                ValneVikReceiveCustomProfile customProfile = null;
                ValneVikReceivePurposeItems purposeItems = null;
                ValneVikReceivePurposeData purpose = null;
                var result = ToResult(profile);
                if (ValneVikResultHandler.IsSuccess(result))
                {
                    customProfile = logic.GetCustomProfileData();
                    result = ToResult(customProfile);
                }
                if (ValneVikResultHandler.IsSuccess(result))
                {
                    purposeItems = logic.GetPurposeItemsData();
                    result = ToResult(purposeItems);
                }
                if (ValneVikResultHandler.IsSuccess(result))
                {
                    purpose = logic.GetPurposeData();
                    result = ToResult(purpose);
                }

                // Views and adapters are touched only on the UI thread.
                RunOnUiThread(() =>
                {
                    progressDialog.Dismiss();
                    if (!ValneVikResultHandler.IsSuccess(result))
                    {
                        ShowProfileError(result);
                        return;
                    }

                    var profileDto = ProfileDxo.Convert(profile);
                    var customProfileDto = CustomProfileDxo.Convert(customProfile);
                    SharedPreferencesManager.SaveProfileData(ApplicationContext, profileDto);
                    SharedPreferencesManager.SaveCustomProfileData(ApplicationContext, customProfileDto);
                    // The adapter edits profileDto, so the baseline is a clone. Likewise the
                    // purpose adapter gets a clone of loadedPurpose, so toggling in the list
                    // leaves the baseline as loaded.
                    loadedProfile = (ProfileDto)profileDto.Clone();
                    loadedPurpose = PurposeDxo.Convert(purpose);
                    SaveCheckedPurposesForGA(loadedPurpose);

                    profileAdapter.ProfileItems = Enum.GetValues<ProfileCategory>().ToList();
                    profileAdapter.ProfileData = profileDto;
                    profileAdapter.CustomProfileData = customProfileDto;
                    purposeAdapter.purposeItem = PurposeItemDxo.Convert(purposeItems);
                    purposeAdapter.purposeData = loadedPurpose.Clone();
                    FindViewById<ListView>(Resource.Id.profile_list).Adapter = profileAdapter;
                    FindViewById<ListView>(Resource.Id.purpose_list).Adapter = purposeAdapter;
                });
            });
        }

        /// <summary>
        /// 変更のあったものだけを送り、成功したら保存して閉じる。
        /// </summary>
        void SaveProfile()
        {
            // loadedProfile is null when loading failed or has not finished, so there is nothing
            // to compare and the screen just closes.
            if (loadedProfile == null)
            {
                Finish();
                return;
            }

            // The clones fix the values to send, so later edits in the lists cannot change what
            // the task sends.
            var profile = (ProfileDto)profileAdapter.ProfileData.Clone();
            var purpose = purposeAdapter.purposeData.Clone();
            // Compared with the types' operators against the baselines from LoadProfile. With
            // neither changed, the screen closes without a request.
            bool isProfileChanged = profile != loadedProfile;
            bool isPurposeChanged = purpose != loadedPurpose;
            if (!isProfileChanged && !isPurposeChanged)
            {
                Finish();
                return;
            }
            if (!NetworkInfoManager.IsValidNetworkStatus(ApplicationContext))
            {
                ShowProfileError(ValneVikExecuteResult.NetworkError);
                return;
            }

            var logic = new ValneVikLogic(SharedPreferencesManager.GetClientToken(ApplicationContext));
            progressDialog.Show();
            Task.Run(() =>
            {
                var result = ValneVikExecuteResult.Success;
                // Purposes are sent only when the profile update succeeded or was not needed. A
                // failure stops the chain, and its result is shown.
                if (isProfileChanged)
                {
                    result = ToResult(logic.UpdateProfileData(ProfileDxo.Convert(profile)));
                }
                if (isPurposeChanged && ValneVikResultHandler.IsSuccess(result))
                {
                    result = ToResult(logic.SavePurposeData(purpose));
                }

                RunOnUiThread(() =>
                {
                    progressDialog.Dismiss();
                    if (!ValneVikResultHandler.IsSuccess(result))
                    {
                        ShowProfileError(result);
                        return;
                    }
                    // The local copy is updated only after success. The custom profile cached at
                    // load is not rewritten here.
                    SharedPreferencesManager.SaveProfileData(ApplicationContext, profile);
                    SaveCheckedPurposesForGA(purpose);
                    Finish();
                });
            });
        }

        /// <summary>
        /// Stores the names of the purposes whose Status is true. Example: [A: true, B: false]
        /// saves ["A"].
        /// </summary>
        void SaveCheckedPurposesForGA(PurposeDto purpose)
        {
            SharedPreferencesManager.SaveValneVikPurposeDataForGA(ApplicationContext, purpose.Purposes.Where(p => p.Status).Select(p => p.Name).ToList());
        }

        void ShowProfileError(ValneVikExecuteResult result)
        {
            // The result is packed as an int because the dialog is built later from the Bundle
            // alone.
            var args = new Bundle();
            args.PutInt(ResultArgsKey, (int)result);
            ShowDialogWhenNotIsFinishing(ProfileErrorId, args);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            if (id != ProfileErrorId)
            {
                return base.OnCreateDialog(id, args);
            }

            // Turns the stored int back into the result that chooses the title and message.
            var result = GetValneVikExecuteResultByInt(args.GetInt(ResultArgsKey));
            var dialog = new CustomDialog(this)
            {
                Title = ValneVikResultHandler.GetDialogTitleForProfile(result),
                Text = ValneVikResultHandler.GetDialogMessageForEditProfile(result),
                PositiveText = GetString(Resource.String.common_msg_close)
            };
            // Removing the dialog drops Android's cached instance for this id, so the next error
            // builds a new dialog with its own result.
            dialog.ClickPositive += (sender, e) => RemoveDialog(ProfileErrorId);
            return dialog;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up button closes without saving, unlike the save button.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
