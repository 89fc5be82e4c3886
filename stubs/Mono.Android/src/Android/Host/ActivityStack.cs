// Stands in for Android's activity manager: one task of activities, started by intent and driven through the lifecycle in Android's order.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Host
{
    internal sealed class ActivityStack
    {
        readonly AndroidHost host;
        readonly List<Activity> activities = new List<Activity>();

        internal ActivityStack(AndroidHost host)
        {
            this.host = host;
        }

        // The UI thread of this stack's host, also for calls that come from an earlier run's threads.
        Looper looper => host.Looper;

        internal Activity? Top => activities.LastOrDefault();

        internal IReadOnlyList<Activity> Activities => activities;

        // startActivity: the start happens once the caller's current work on the UI thread is done.
        internal void Start(Context from, Intent intent, int requestCode)
        {
            looper.Post(() => Launch(from as Activity, intent, requestCode));
        }

        internal void Finish(Activity activity)
        {
            looper.Post(() => Remove(activity));
        }

        // An intent from outside the app (a browser, the launcher, "am start"): the user has left any other app for this one.
        internal void StartFromOutside(Intent intent)
        {
            while (Top is OutsideActivity outside)
            {
                Remove(outside);
            }
            Launch(null, intent.AddFlags(ActivityFlags.NewTask), -1);
        }

        // The back key: an open dialog is cancelled first; otherwise the top activity decides.
        internal void Back()
        {
            var dialog = host.TopDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
                return;
            }
            var top = Top;
            if (top is OutsideActivity)
            {
                Remove(top);
                return;
            }
            if (top == null)
            {
                return;
            }
            top.BackTracking = false;
            if (top.OnKeyDown(Keycode.Back, new KeyEvent(Keycode.Back)) && top.BackTracking)
            {
                top.BackTracking = false;
                top.OnBackPressed();
            }
        }

        internal void Pause(Activity activity)
        {
            if (activity.State == ActivityState.Resumed)
            {
                activity.State = ActivityState.Paused;
                activity.OnPause();
            }
        }

        // Brings an activity to the front: restarted if it was stopped, its results delivered, then resumed.
        internal void Resume(Activity activity)
        {
            if (activity.State == ActivityState.Stopped)
            {
                activity.State = ActivityState.Started;
                activity.OnRestart();
                activity.OnStart();
            }
            foreach (var result in activity.PendingResults.ToList())
            {
                activity.PendingResults.Remove(result);
                activity.OnActivityResult(result.RequestCode, result.ResultCode, result.Data);
            }
            if (activity.State != ActivityState.Resumed)
            {
                activity.State = ActivityState.Resumed;
                activity.OnResume();
                if (activity.OptionsMenu == null)
                {
                    activity.CreateOptionsMenu();
                }
                activity.OnWindowFocusChanged(true);
            }
        }

        void Launch(Activity? caller, Intent intent, int requestCode)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                Cover(new OutsideActivity { Intent = intent, ResultTo = requestCode >= 0 ? caller : null, RequestCode = requestCode });
                host.Print("outside " + intent);
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var mode = attribute?.LaunchMode ?? LaunchMode.Multiple;
            var flags = intent.Flags;
            Activity? existing = null;
            var gone = new List<Activity>();
            if ((flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0)
            {
                gone = Detach(activities.ToList());
            }
            else if ((flags & ActivityFlags.ClearTop) != 0 || mode == LaunchMode.SingleTask)
            {
                existing = activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null && mode == LaunchMode.Multiple && (flags & ActivityFlags.SingleTop) == 0)
                {
                    gone = Detach(activities.Skip(activities.IndexOf(existing)).ToList());
                    existing = null;
                }
            }
            else if (mode == LaunchMode.SingleTop || (flags & ActivityFlags.SingleTop) != 0)
            {
                existing = Top?.GetType() == type && !Top.IsFinishing ? Top : null;
            }
            if (existing != null)
            {
                Pause(Top!);
                gone = Detach(activities.Skip(activities.IndexOf(existing) + 1).ToList());
                existing.OnNewIntent(intent);
                Resume(existing);
                Bury(gone);
                return;
            }
            var created = (Activity)Activator.CreateInstance(type)!;
            created.Intent = intent;
            created.Title = host.Resources.Resolve(attribute?.Label) ?? host.Label;
            created.NoHistory = attribute?.NoHistory == true || (flags & ActivityFlags.NoHistory) != 0;
            created.ResultTo = requestCode >= 0 ? caller : null;
            created.RequestCode = requestCode;
            var theme = attribute?.Theme ?? host.Theme;
            if (theme != null)
            {
                created.ThemeId = host.Resources.Id("style", theme.Substring(theme.IndexOf('/') + 1));
            }
            // A theme without an action bar: windowNoTitle, or windowActionBar false.
            created.Window.NoTitle = host.Resources.StyleFlag(theme, "android:windowNoTitle") || host.Resources.StyleItem(theme, "android:windowActionBar") == "false";
            host.Print(("activity " + type.Name + " " + intent.Details()).TrimEnd());
            Cover(created, host.Resources.StyleFlag(theme, "android:windowIsTranslucent"));
            Bury(gone);
        }

        // Puts an activity on top: the one below pauses, the new one is created and resumed, then the one below stops.
        void Cover(Activity activity, bool translucent = false)
        {
            var previous = Top;
            if (previous != null)
            {
                Pause(previous);
            }
            activities.Add(activity);
            activity.State = ActivityState.Created;
            activity.OnCreate(null);
            if (activity.IsFinishing)
            {
                Remove(activity);
                return;
            }
            activity.State = ActivityState.Started;
            activity.OnStart();
            Resume(activity);
            if (previous != null && !translucent && activities.Contains(previous))
            {
                Stop(previous);
                if (previous.NoHistory)
                {
                    previous.IsFinishing = true;
                    Remove(previous);
                }
            }
        }

        // finish(): the result goes back to the caller, the activity below comes to the front, and this one is destroyed.
        void Remove(Activity activity)
        {
            if (!activities.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == Top;
            var gone = Detach(new List<Activity> { activity });
            if (wasTop && Top is Activity next)
            {
                Resume(next);
            }
            Bury(gone);
        }

        // Takes finishing activities off the stack, top first, handing each one's result to its caller.
        List<Activity> Detach(List<Activity> leaving)
        {
            leaving.Reverse();
            foreach (var activity in leaving)
            {
                activity.IsFinishing = true;
                Pause(activity);
                activities.Remove(activity);
                if (activity.ResultTo is Activity target && activities.Contains(target))
                {
                    target.PendingResults.Add((activity.RequestCode, activity.ResultCode, activity.ResultData));
                }
            }
            return leaving;
        }

        void Bury(List<Activity> gone)
        {
            foreach (var activity in gone)
            {
                Stop(activity);
                Destroy(activity);
            }
        }

        void Stop(Activity activity)
        {
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
            {
                activity.State = ActivityState.Stopped;
                activity.OnStop();
            }
        }

        void Destroy(Activity activity)
        {
            if (activity.State != ActivityState.Destroyed)
            {
                activity.State = ActivityState.Destroyed;
                activity.DismissDialogs();
                activity.OnDestroy();
            }
        }

        // The app's activity an intent names, or the one whose intent filter takes its VIEW data; null for another app.
        Type? Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                return intent.Component.Type;
            }
            if (intent.Package != null && intent.Package != host.PackageName)
            {
                return null;
            }
            // Any MAIN intent gives the launcher activity here, whatever its categories; Android
            // matches them against the activities' filters.
            if (intent.Action == Intent.ActionMain)
            {
                return host.Launcher;
            }
            // Any other implicit intent goes to another app here, even one whose action an intent
            // filter of this app names; Android would match it against every filter.
            if (intent.Action != Intent.ActionView || intent.Data == null)
            {
                return null;
            }
            // Filters match here only on the VIEW action, scheme and host, and ignore case;
            // Android also needs the DEFAULT category for an implicit start, and compares scheme
            // and host case-sensitively.
            return host.App.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                f.Actions.Contains(Intent.ActionView)
                && string.Equals(host.Resources.Resolve(f.DataScheme), intent.Data.Scheme, StringComparison.OrdinalIgnoreCase)
                && (f.DataHost == null || string.Equals(host.Resources.Resolve(f.DataHost), intent.Data.Host, StringComparison.OrdinalIgnoreCase))));
        }
    }
}
