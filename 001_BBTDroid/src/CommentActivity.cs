/*
 * Full-screen comment editor that opens with the text passed in the comment extra and shows how
 * many characters remain as the user types. It returns the edited text to the calling activity.
 * The OK button sends it back with Result.Ok under the same extra key; Cancel just finishes,
 * leaving the caller with the default canceled result.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using BBTCore;
using Java.Lang;
using Android.Content.PM;

namespace BBT.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class CommentActivity : BaseActivity, ITextWatcher
    {

        #region コメント入力画面

        /// <summary>
        /// 入力済みコメント
        /// </summary>
        private EditText commentEditText;
        /// <summary>
        /// 残り入力可能文字数
        /// </summary>
        private TextView remainNumberTextView;
        /// <summary>
        /// 入力済みコメント入れるIntentキー
        /// </summary>
        public const string ExtraComment = "comment";

        /// <summary>
        /// 画面表示
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.comment_input_comment);

            // ActionBar を消す
            ActionBar.Hide();

            // 入力済みコメントを入れる
            commentEditText = FindViewById<EditText>(Resource.Id.comment_edit);
            // The passed text is placed in the editor and the cursor is moved to its end, so
            // typing continues after the existing comment.
            commentEditText.Text = Intent.GetStringExtra(ExtraComment);
            commentEditText.SetSelection(commentEditText.Text.Length);

            // Registering this activity as the TextWatcher makes OnTextChanged keep the counter
            // current.
            commentEditText.AddTextChangedListener(this);

            // 残り入力可能文字数エディットボックス
            remainNumberTextView = FindViewById<TextView>(Resource.Id.remain_number);
            // The counter is seeded once with the initial text length, since the watcher only
            // fires on later edits.
            this.UpdateRemainTextNumber(this.commentEditText.Text.Length);

            // キーボードを常に表示させる
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            // キーボード表示時にボタンを浮かせて表示
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            // OK/キャンセルボタンにリスナー登録
            this.FindViewById<Button>(Resource.Id.ok_button).Click += this.OnClickOkButton;
            this.FindViewById<Button>(Resource.Id.cancel_button).Click += this.OnClickCancelButton;
        }

        /// <summary>
        /// OKボタンのクリックイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnClickOkButton(System.Object sender, System.EventArgs args)
        {
            GATrackEvent("コメント", "クリック", "コメント_OK", 1);
            // 呼出し元に返す

            Intent intent = new Intent();
            // The edited text goes back under the same key it arrived with, so the caller reads it
            // with ExtraComment.
            intent.PutExtra(ExtraComment, commentEditText.Text);
            this.SetResult(Result.Ok, intent);

            Finish();
        }

        /// <summary>
        /// キャンセルボタンのクリックイベントを処理する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnClickCancelButton(System.Object sender, System.EventArgs args)
        {
            GATrackEvent("コメント", "クリック", "コメント_キャンセル", 1);
            Finish();
        }
        #endregion

        #region 残り入力可能文字数

        /// <summary>
        /// 残入力可能文字数を更新する
        /// </summary>
        /// <param name="length">入力済み文字数</param>
        private void UpdateRemainTextNumber(int length)
        {
            // Guards calls that arrive before remainNumberTextView is assigned, since the watcher
            // is registered before the counter view is looked up.
            if (this.remainNumberTextView != null)
            {
                // Shows Const.CommentLength minus the typed length through a format resource. With
                // a limit of 100 and 30 characters typed it shows 70, and the number goes negative
                // once the text is longer than the limit.
                this.remainNumberTextView.SetText(GetString(Resource.String.remain_number_text, (Const.CommentLength - length)), TextView.BufferType.Normal);
            }
        }
        #endregion

        #region Implements TextWatcher

        /// <summary>
        /// イベントを受け取ったとき
        /// </summary>
        /// <param name="s"></param>
        /// <param name="start"></param>
        /// <param name="before"></param>
        /// <param name="count"></param>
        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            // s is the whole current text, so its length is the total typed count, not the size of
            // this edit.
            this.UpdateRemainTextNumber(s.Length());
        }

        /// <summary>
        /// Required by ITextWatcher; no work is needed before or after a change.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {

        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {

        }
        #endregion
    }
}
