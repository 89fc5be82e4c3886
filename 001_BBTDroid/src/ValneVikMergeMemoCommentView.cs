/*
 * Shows one day's record as a modal dialog in one of two modes: memo mode, a set of checked
 * symptom and event boxes, or comment mode, a text. The static factories put the formatted date,
 * the mode flag and the values into the fragment's Arguments bundle, and OnCreateDialog reads them
 * back to fill the layout, so the content comes from Arguments when the framework recreates the
 * fragment. The close button raises ClickClose for a subscribed host, and otherwise dismisses the
 * dialog itself.
 */
namespace BBT.Droid;

/**
 * 結合・メモDialogFragment
 */

using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Fragment = Android.App.DialogFragment;
using BBTCore;

public class ValneVikMergeMemoCommentView : Fragment
{
    /// <summary>
    /// Bundle keys shared by the factories and OnCreateDialog; reading a key that was never written
    /// yields false, 0 or null, so both sides must use these same constants.
    /// </summary>
    public const string TitleDateExtraKey = "TitleDate";
    public const string IsMemoTypeExtraKey = "MemoType";
    public const string MedicineExtraKey = "Medicine";
    public const string DrinkExtraKey = "Drink";
    public const string LateExtraKey = "Late";
    public const string TimelagExtraKey = "Timelag";
    public const string OvulationExtraKey = "Ovulation";
    public const string AbnormalBloodKey = "AbnormalBlood";
    public const string AbdominalPainKey = "AbdominalPain";
    public const string MenstrualPainKey = "MenstrualPain";
    public const string OvulationPainKey = "OvulationPain";
    public const string LeukorrheaQuantityKey = "LeukorrheaQuantity";
    public const string LeukorrheaViscosityKey = "LeukorrheaViscosity";
    public const string LeukorrheaColorKey = "LeukorrheaColor";
    public const string CommentExtraKey = "Comment";

    /// <summary> Dialog close ボタン押下時のイベントです </summary>
    public event EventHandler<EventArgs> ClickClose;

    // DialogFragment生成
    static public ValneVikMergeMemoCommentView CreateMemoFragmentDialog(DateTime date, bool medicine,
        bool drink, bool late, bool timelag,
        bool ovulation,
        bool abFlag, bool apFlag, bool mpFlag, bool opFlag,
        int lq, int lv, int lc)
    {
        // CreateBaseFragmentDialog must run first, because it creates the Arguments bundle that
        // the Put calls below write into.
        var modelViewFragment = CreateBaseFragmentDialog(date);

        // True selects memo mode in OnCreateDialog.
        modelViewFragment.Arguments.PutBoolean(IsMemoTypeExtraKey, true);
        modelViewFragment.Arguments.PutBoolean(MedicineExtraKey, medicine);
        modelViewFragment.Arguments.PutBoolean(DrinkExtraKey, drink);
        modelViewFragment.Arguments.PutBoolean(LateExtraKey, late);
        modelViewFragment.Arguments.PutBoolean(TimelagExtraKey, timelag);
        modelViewFragment.Arguments.PutBoolean(OvulationExtraKey, ovulation);
        modelViewFragment.Arguments.PutBoolean(AbnormalBloodKey, abFlag);
        modelViewFragment.Arguments.PutBoolean(AbdominalPainKey, apFlag);
        modelViewFragment.Arguments.PutBoolean(MenstrualPainKey, mpFlag);
        modelViewFragment.Arguments.PutBoolean(OvulationPainKey, opFlag);
        // The three leukorrhea values are stored as ints, but the dialog shows only whether any of
        // them is non-zero.
        modelViewFragment.Arguments.PutInt(LeukorrheaQuantityKey, lq);
        modelViewFragment.Arguments.PutInt(LeukorrheaViscosityKey, lv);
        modelViewFragment.Arguments.PutInt(LeukorrheaColorKey, lc);

        return modelViewFragment;
    }

    static public ValneVikMergeMemoCommentView CreateCommentFragmentDialog(DateTime date, string text)
    {
        var commentViewFragment = CreateBaseFragmentDialog(date);

        // False selects comment mode, where the stored text fills the sent-text view.
        commentViewFragment.Arguments.PutBoolean(IsMemoTypeExtraKey, false);
        commentViewFragment.Arguments.PutString(CommentExtraKey, text);

        return commentViewFragment;
    }

    // TitleのDate処理をbase側に集約
    static private ValneVikMergeMemoCommentView CreateBaseFragmentDialog(DateTime date)
    {
        var baseFragment = new ValneVikMergeMemoCommentView();
        var arguments = new Bundle();

        // The title is formatted once here with DateUtils.StringFromDate and stored as a string,
        // so OnCreateDialog shows it without needing the DateTime.
        arguments.PutString(TitleDateExtraKey, DateUtils.StringFromDate(date));
        baseFragment.Arguments = arguments;

        return baseFragment;
    }

    public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        // Dialog内容
        var dialog = new Android.App.Dialog(Activity);
        // RequestFeature has to come before SetContentView, because Android accepts window
        // features only before content is added; NoTitle drops the system title bar, and the
        // layout's titledate view shows the date instead.
        dialog.Window.RequestFeature(WindowFeatures.NoTitle);
        dialog.SetContentView(Resource.Layout.ValneVikMemoCommentView);
        dialog.SetCanceledOnTouchOutside(false);    // background外タッチでは、閉じさせない
        dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.borderdrawablewhite);

        dialog.FindViewById<TextView>(Resource.Id.titledate).Text
            = Arguments.GetString(TitleDateExtraKey);   // Titleメモ・コメント生成で構成
        dialog.FindViewById<Button>(Resource.Id.closeview).Click += (s, e) =>
        {
            // ClickClose is raised when the host has subscribed; otherwise the dialog dismisses
            // itself. EventArgs here is null, not EventArgs.Empty.
            var handler = ClickClose;
            if (handler != null)
                handler(this, null);
            else
                Dismiss();
        };

        // Memo表示であれば、
        if (Arguments.GetBoolean(IsMemoTypeExtraKey, false))
        {
            // Memo mode hides the comment frame with Gone, so it takes no space; comment mode
            // below hides the memo frame with Invisible, which keeps its space in the layout.
            dialog.FindViewById<FrameLayout>(Resource.Id.commentview).Visibility = ViewStates.Gone;
            // Each box takes its stored flag and defaults to false when a key is missing, so a
            // memo built with all flags false shows every box unchecked.
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.medicinecheck).Checked
                = Arguments.GetBoolean(MedicineExtraKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.dinkcheck).Checked
                = Arguments.GetBoolean(DrinkExtraKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.latecheck).Checked
                = Arguments.GetBoolean(LateExtraKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.timelagcheck).Checked
                = Arguments.GetBoolean(TimelagExtraKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.ovulationcheck).Checked
                = Arguments.GetBoolean(OvulationExtraKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.abnormalblood).Checked
                = Arguments.GetBoolean(AbnormalBloodKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.menstrualpain).Checked
                = Arguments.GetBoolean(MenstrualPainKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.abdominalpain).Checked
                = Arguments.GetBoolean(AbdominalPainKey, false);
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.ovulationpain).Checked
                = Arguments.GetBoolean(OvulationPainKey, false);
            // One box stands for three values and is checked when any of them is non-zero.
            // Example: quantity 0, viscosity 2, color 0 gives true.
            dialog.FindViewById<CustomCompoundButton>(Resource.Id.leukorrhea).Checked
                = (Arguments.GetInt(LeukorrheaQuantityKey) != 0
                    || Arguments.GetInt(LeukorrheaViscosityKey) != 0
                    || Arguments.GetInt(LeukorrheaColorKey) != 0);
        }
        else
        {
            dialog.FindViewById<FrameLayout>(Resource.Id.memoview).Visibility = ViewStates.Invisible;
            dialog.FindViewById<TextView>(Resource.Id.senttext).Text
                = Arguments.GetString(CommentExtraKey);
        }

        return dialog;
    }
}
