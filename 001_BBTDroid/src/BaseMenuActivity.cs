using System;
using Android.App;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Base of the screens with the side menu (MenuView). PrepareMenuView adds the menu;
    /// CustomMenuActionbar gives the action bar the menu button and the title.
    /// </summary>
    public class BaseMenuActivity : BaseActivity
    {
        protected MenuView menuView;

        /// <summary>
        /// The "N" badge on the action bar's menu button; null until CustomMenuActionbar runs.
        /// </summary>
        private View menuNmark;

        /// <summary>
        /// isShowBackButton adds a back button that closes the screen.
        /// </summary>
        protected void CustomMenuActionbar(Activity activity, bool isShowBackButton, string title)
        {
            activity.ActionBar.SetDisplayShowCustomEnabled(true);
            activity.ActionBar.SetDisplayShowHomeEnabled(false);
            activity.ActionBar.SetDisplayShowTitleEnabled(false);

            View customView = LayoutInflater.From(activity).Inflate(Resource.Layout.menu_actionbar, null);
            activity.ActionBar.CustomView = customView;

            customView.FindViewById<TextView>(Resource.Id.menu_actionbar_title).Text = title;
            customView.FindViewById<Button>(Resource.Id.menu_actionbar_menu).Click += (sender, e) => menuView?.ChangeVisiblity();

            var backButton = customView.FindViewById<Button>(Resource.Id.menu_actionbar_back);
            backButton.Visibility = isShowBackButton ? ViewStates.Visible : ViewStates.Gone;
            backButton.Click += (sender, e) => activity.Finish();

            menuNmark = customView.FindViewById(Resource.Id.menu_actionbar_nmark);
        }

        /// <summary>
        /// Adds the menu over the screen once; later calls keep the menu already added.
        /// </summary>
        protected void PrepareMenuView()
        {
            if (menuView != null)
            {
                return;
            }
            menuView = new MenuView(this);
            menuView.MenuItemClick += OnMenuItemClick;
        }

        /// <summary>
        /// A menu screen's action bar and side menu, both showing the stored "N" badge for notices.
        /// </summary>
        protected void PrepareMenuScreen()
        {
            CustomMenuActionbar(this, false, Title);
            PrepareMenuView();
            bool canDisplayNmark = SharedPreferencesManager.GetIsDisplayNBadgeForNotice(ApplicationContext);
            DisplayMenuNmark(canDisplayNmark);
            menuView.DisplayNavigationNmark(canDisplayNmark);
        }

        protected void DisplayMenuNmark(bool isDisplay)
        {
            if (menuNmark != null)
            {
                menuNmark.Visibility = isDisplay ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// The "thermo_sync" button transfers from the thermometer that is set: the Toshiba one in
        /// the sync screen, the Omron one in OMRON connect. A screen that hands over (the record
        /// screen: the transfer opens a record screen again) asks first about unsaved changes and
        /// finishes when the transfer takes over; Home stays below it.
        /// </summary>
        protected void PrepareThermoSyncButton(OmronConnectTransfer omronTransfer, bool handsOver)
        {
            FindViewById<Button>(Resource.Id.thermo_sync).Click += (sender, e) => ConfirmDiscard(() =>
            {
                bool isTakenOver = true;
                if (SharedPreferencesManager.GetTemperatureInputType(this) == TemperatureInputType.OMRON)
                {
                    isTakenOver = omronTransfer.Open();
                }
                else
                {
                    StartActivity(typeof(ThermometerSyncActivity));
                }
                if (handsOver && isTakenOver)
                {
                    Finish();
                }
            });
            ShowThermoSyncButton();
        }

        /// <summary>
        /// Runs leave; a screen with unsaved changes asks first whether to discard them.
        /// </summary>
        protected virtual void ConfirmDiscard(Action leave)
        {
            leave();
        }

        /// <summary>
        /// With manual input there is nothing to transfer from.
        /// </summary>
        protected void ShowThermoSyncButton()
        {
            var inputType = SharedPreferencesManager.GetTemperatureInputType(this);
            bool isDevice = inputType == TemperatureInputType.HT201 || inputType == TemperatureInputType.OMRON;
            FindViewById(Resource.Id.thermo_sync).Visibility = isDevice ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnMenuItemClick(object sender, MenuEventArgs e)
        {
            menuView.ChangeVisiblity();
            e.StartActivityAction();
            if (e.IsFinishNeed)
            {
                Finish();
            }
        }
    }
}
