/*
 * Shows a single notice dialog over a transparent activity and finishes once a button is pressed.
 * The notice comes from the InformationDataDto held on BbtApplication. The positive button exists
 * only when the notice has positive text. It opens the stage-setting screen, an in-app web view or
 * an external browser, depending on the URL and AppWebViewFlag. Both buttons clear the
 * application's notice and its isStartActivity flag, and both log the tap.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using BBTCore;
using Android.Net;

namespace BBT.Droid
{
    [Android.App.Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Behind, Theme = "@style/TransparentActivityTheme")]
    public class InfomationAcivity: BaseActivity
    {
        /// <summary>
        /// Dialog id passed to ShowDialog and matched in OnCreateDialog.
        /// </summary>
        private int InfoDialogId = 1;
        private InformationDataDto informationData;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Infomation);

            // The reference is copied into a field, so the button handlers can still read the
            // notice after they null the application's slot.
            informationData = (this.Application as BbtApplication).informationData;
            ShowDialog(InfoDialogId);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            Dialog dialog;
            if (id == InfoDialogId)
            {
                CustomDialog customDialog = new CustomDialog(this);
                customDialog.Title = informationData.Title;
                customDialog.Text = informationData.Message;
                if (informationData.PositiveButton != null)
                {
                    customDialog.PositiveText = informationData.PositiveButton;
                    customDialog.ClickPositive += (sender, e) =>
                    {
                        (this.Application as BbtApplication).isStartActivity = false;
                        Intent commonActivity = null;

                        if (informationData.Url != null)
                        {
                            // 助産師スタッフ制作のページ
                            if (informationData.Url.IndexOf("StageSettingInfo.html") > -1)
                            {
                                // A URL containing StageSettingInfo.html opens the native
                                // stage-setting screen instead of loading the page, whatever
                                // AppWebViewFlag says.
                                commonActivity = new Intent(this, typeof(SettingStageActivity));
                            }
                            else if(informationData.AppWebViewFlag)
                            {
                                commonActivity = new Intent(this, typeof(CommonWebViewActivity));
                                commonActivity.PutExtra("path", informationData.Url);
                                commonActivity.PutExtra("information", true);
                            }
                            else
                            {
                                //外部ブラウザ表示 
                                commonActivity = new Intent();
                                commonActivity.SetAction(Intent.ActionView);
                                commonActivity.SetData(Android.Net.Uri.Parse(informationData.Url));

                                // Only in the external-browser case does this activity set result
                                // Ok with InformationResultKey true. A caller that started it for
                                // a result can use this to tell that the notice led outside the
                                // app.
                                var intent = new Intent();
                                intent.PutExtra(InformationResultKey, true);
                                SetResult(Result.Ok, intent);
                            }
                        }

                        // With a null Url no activity starts; the handler only clears the notice,
                        // logs the tap and finishes.
                        if (commonActivity != null)
                        {
                            StartActivity(commonActivity);
                        }

                        (this.Application as BbtApplication).informationData = null;
                        // Reads the field, which still holds the notice after the application slot
                        // was nulled above. The event label is "お知らせ_" followed by the positive
                        // button text.
                        GAManager.GetInstance(this.ApplicationContext).TrackEvent("お知らせ", "クリック", "お知らせ_" + informationData.PositiveButton, 1);

                        Finish();
                    };
                }

                customDialog.NegativeText = informationData.NegativeButton;
                customDialog.ClickNegative += (sender, e) =>
                {
                    (this.Application as BbtApplication).informationData = null;
                    GAManager.GetInstance(this.ApplicationContext).TrackEvent("お知らせ", "クリック", 
                        "お知らせ_閉じる", 1);
                    
                    Finish();
                    (this.Application as BbtApplication).isStartActivity = false;
                };

                //キャンセルボタンを表示させない
                customDialog.SetCancelable(false);
                // Being non-cancelable, the dialog can only be left through one of its buttons,
                // and each button finishes the activity.
                dialog = customDialog;
            }
            else
            {
                dialog = base.OnCreateDialog(id, args);
            }

            // Runs for every dialog id, including ids handed to the base class, so a display event
            // is logged each time any dialog is created.
            GAManager.GetInstance(this.ApplicationContext).TrackEvent("お知らせ", "表示", "お知らせ_表示", 1);

            return dialog;
        }
    }
}
