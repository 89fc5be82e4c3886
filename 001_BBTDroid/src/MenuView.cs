using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;

namespace BBT.Droid
{
    /// <summary>
    /// The side menu of BaseMenuActivity: one row per main screen, laid over the screen and hidden
    /// until ChangeVisiblity opens it. A row raises MenuItemClick with the start of its screen;
    /// the row of the screen already shown only closes the menu.
    /// </summary>
    public class MenuView
    {
        public event EventHandler<MenuEventArgs> MenuItemClick;

        private readonly Activity activity;
        private readonly View view;

        private readonly Dictionary<int, Type> screens = new Dictionary<int, Type>
        {
            { Resource.Id.menu_home, typeof(HomeActivity) },
            { Resource.Id.menu_record, typeof(RecordActivity) },
            { Resource.Id.menu_graph, typeof(GraphActivity) },
            { Resource.Id.menu_menstruation_list, typeof(MenstruationListActivity) },
            { Resource.Id.menu_body, typeof(BodyActivity) },
            { Resource.Id.menu_medico, typeof(MedicoActivity) },
            { Resource.Id.menu_notice, typeof(NoticeActivity) },
            { Resource.Id.menu_utilization, typeof(UtilizationActivity) },
            { Resource.Id.menu_help, typeof(HelpActivity) },
            { Resource.Id.menu_setting, typeof(SettingActivity) },
        };

        public MenuView(Activity activity)
        {
            this.activity = activity;
            view = LayoutInflater.From(activity).Inflate(Resource.Layout.menu_view, null);
            view.Visibility = ViewStates.Gone;
            activity.AddContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            foreach (var screen in screens)
            {
                view.FindViewById(screen.Key).Click += (sender, e) => OnRowClick(screen.Key, screen.Value);
            }
        }

        public void ChangeVisiblity()
        {
            if (view.Visibility == ViewStates.Visible)
            {
                view.Visibility = ViewStates.Gone;
                return;
            }
            view.Visibility = ViewStates.Visible;
            GAManager.GetInstance(activity).TrackPageViewByKey("menu");
        }

        /// <summary>
        /// The "N" badge of the notice row.
        /// </summary>
        public void DisplayNavigationNmark(bool isDisplay)
        {
            view.FindViewById(Resource.Id.menu_notice_nmark).Visibility = isDisplay ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnRowClick(int resourceId, Type screen)
        {
            if (activity.GetType() == screen)
            {
                ChangeVisiblity();
                return;
            }

            // Home stays at the bottom of the task: leaving it keeps it, and going to it clears the
            // screens above it.
            var args = new MenuEventArgs
            {
                ResourceId = resourceId,
                IsFinishNeed = !(activity is HomeActivity),
                StartActivityAction = () =>
                {
                    var intent = new Intent(activity, screen);
                    if (screen == typeof(HomeActivity))
                    {
                        intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                    }
                    activity.StartActivity(intent);
                }
            };
            MenuItemClick?.Invoke(this, args);
        }
    }
}
