/*
 * Developer menu in which each button opens one mock screen: API error, unexpected error,
 * flow-state transitions, sample data creation, and last thermo sync date. Each handler only
 * builds an explicit Intent for its activity and starts it with no extras, so the target screens
 * run independently of this one.
 */
using System.Threading;
using System.Net.Http;
using System.Xml.Serialization;

using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;
using Android.Net;

using Java.Util.Concurrent.Atomic;

using BBTCore;

using Thread = System.Threading.Thread;

namespace BBT.Droid
{
    [Activity(Label="MockDev")]
    public class MockDevActivity : BaseActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.mock_dev);

            // Handlers are attached after SetContentView, because FindViewById needs the inflated
            // mock_dev layout.
            init();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void init()
        {
            //エラー報告（APIエラー）開始ボタンクリックイベントをセット
            FindViewById<Button>(Resource.Id.mockDevErrorApiStartButton).Click += (sender, e) =>
            {
                // 画面遷移
                Intent intent = new Intent(this, typeof(MockAPIErrorActivity));
                this.StartActivity(intent);
            };
            //エラー報告（予期せぬエラー）開始ボタンクリックイベントをセット
            FindViewById<Button>(Resource.Id.mockDevErrorExpectedStartButton).Click += (sender, e) =>
            {

                // 画面遷移
                Intent intent = new Intent(this, typeof(MockExpectedErrorActivity));
                this.StartActivity(intent);
            };

            //強制遷移（LLフロー状態別画面遷移）開始ボタンクリックイベントをセット
            FindViewById<Button>(Resource.Id.mockDevLLFlowStateStartButton).Click += (sender, e) =>
            {
                // 画面遷移
                Intent intent = new Intent(this, typeof(MockValneVikFlowStateActivity));
                this.StartActivity(intent);
            };

            // 各データ抽出シナリオテスト逃げ場
            FindViewById<Button>(Resource.Id.mockDevDataMakeStartButton).Click += (sender, e) =>
            {
                // Opens the screen that generates sample records and deletes them again.
                Intent intent = new Intent(this, typeof(MockCreateLinkDataActivity));
                this.StartActivity(intent);
            };

            // callAPI起動時間を設定しなおす逃げ場
            FindViewById<Button>(Resource.Id.mockDevLastThermoSyncButton).Click += (sender, e) =>
            {
                // Opens the screen that shows and resets the stored last thermo sync date and
                // notification flags.
                Intent intent = new Intent(this, typeof(MockLastThermoSyncDateActivity));
                this.StartActivity(intent);
            };
        }
    }
}
