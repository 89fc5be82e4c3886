/*
 * Shows a notice with a single login button that goes straight into the web login flow.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using BBTCore;

namespace BBT.Droid
{
    [Activity(Label = "LunaIDLoginInLunaAppActivity",
        Theme = "@style/NoActionBarStyle")]
    public class LunaIDLoginInLunaAppActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.valnevik_login_in_lunaapp);

            Button login = FindViewById(Resource.Id.login_to_valnevik) as Button;

            login.Click += (sender, args) => {
                GAManager.GetInstance(this).TrackEvent("初回フロー", "クリック", "IDあり通知画面_ログイン", 1);

                // Appends provider_type=5 to the authorize URL, marks the init flow as Setting,
                // and clears the merge-complete flag and cookies. It then opens
                // LoginWebViewActivity as a SettingLogin launch, like LunaIDLoginActivity but
                // without a network check.
                string path = Const.GetAuthenticateUrl(Settings.GetStringConfiguration(this.ApplicationContext, "AuthorizationProvider_ClientId")) + "&provider_type=5";
                SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.Setting);

                SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);

                LoginHelper.ClearCookies(this);

                Intent intent = new Intent(this, typeof(LoginWebViewActivity));
                intent.PutExtra(LoginWebViewActivity.ExtraPathKey, path);
                intent.PutExtra(LoginWebViewActivity.FromWhere, (int)LoginWebViewActivity.FromWhereType.SettingLogin);
                StartActivity(intent);
            };
        }
    }
}
