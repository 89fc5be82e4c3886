// Stand-in for Android.App.Activity (Mono.Android): one screen; the host's activity stack drives its lifecycle in Android's order.
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
        // The UI thread of the run that made this activity.
        readonly Looper looper = Looper.MainLooper;
        ActionBar? actionBar;
        FragmentManager? fragmentManager;
        Window? window;
        string? title;

        internal ActivityState State;
        internal Activity? ResultTo;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent? ResultData;
        internal readonly List<(int RequestCode, Result ResultCode, Intent? Data)> PendingResults = new List<(int, Result, Intent?)>();
        internal bool NoHistory;
        internal bool BackTracking;
        internal FrameLayout? Content;
        internal MenuBuilder? OptionsMenu;

        public Activity()
        {
        }

        public virtual Intent Intent { get; set; } = new Intent();

        public Application Application => AndroidHost.Current.Application;

        public virtual ActionBar? ActionBar => Window.NoTitle ? null : actionBar ??= new ActionBar(this) { Title = Title };

        public virtual Window Window => window ??= new Window();

        public virtual IWindowManager WindowManager => AndroidHost.Current.WindowManager;

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual MenuInflater MenuInflater => new MenuInflater();

        public virtual FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);

        public virtual bool IsFinishing { get; internal set; }

        public string? Title
        {
            get => title;
            set
            {
                title = value;
                if (actionBar != null)
                {
                    actionBar.Title = value;
                }
            }
        }

        public virtual void SetContentView(int layoutResID)
        {
            Content = NewContent();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        // A view added over the content, in the same frame.
        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            Content ??= NewContent();
            Content.AddView(view, @params);
        }

        public T? FindViewById<T>(int id) where T : View
        {
            return (T?)FindViewById(id);
        }

        public virtual View? FindViewById(int id)
        {
            return Content?.FindViewById(id) ?? actionBar?.CustomView?.FindViewById(id);
        }

        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                AndroidHost.Current.Stack.Finish(this);
            }
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
        }

        public void SetResult(Result resultCode, Intent? data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public override void StartActivity(Intent intent)
        {
            AndroidHost.Current.Stack.Start(this, intent, -1);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            AndroidHost.Current.Stack.Start(this, intent, requestCode);
        }

        public virtual void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        public virtual void StartActivities(Intent[] intents)
        {
            foreach (var intent in intents)
            {
                StartActivity(intent);
            }
        }

        public void RunOnUiThread(Action action)
        {
            if (looper.IsCurrentThread)
            {
                action();
            }
            else
            {
                looper.Post(action);
            }
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return Window.RequestFeature(featureId);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Android, which plays the two animations on the next
        /// activity transition.
        /// </summary>
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public virtual void InvalidateOptionsMenu()
        {
            looper.Post(() =>
            {
                if (State == ActivityState.Resumed)
                {
                    CreateOptionsMenu();
                }
            });
        }

        public void ShowDialog(int id)
        {
            ShowDialog(id, null);
        }

        // A managed dialog is made once per id by OnCreateDialog and shown again until it is removed.
        public bool ShowDialog(int id, Bundle? args)
        {
            if (!managedDialogs.TryGetValue(id, out var dialog))
            {
                dialog = OnCreateDialog(id, args);
                if (dialog == null)
                {
                    return false;
                }
                managedDialogs[id] = dialog;
            }
            // Unlike Android, this stub has no OnPrepareDialog step before each show, so a reused
            // dialog appears as it was last left.
            dialog.Show();
            return true;
        }

        public void DismissDialog(int id)
        {
            if (!managedDialogs.TryGetValue(id, out var dialog))
            {
                // Android throws IllegalArgumentException with this message; this stub throws the
                // base Java.Lang.Exception, so a catch for the narrower type does not match here.
                throw new Java.Lang.Exception("no dialog with id " + id + " was ever shown via Activity#showDialog");
            }
            dialog.Dismiss();
        }

        public void RemoveDialog(int id)
        {
            if (managedDialogs.Remove(id, out var dialog))
            {
                dialog.Dismiss();
            }
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            AndroidHost.Current.RequestPermissions(this, permissions, requestCode);
        }

        public virtual bool ShouldShowRequestPermissionRationale(string permission)
        {
            var host = AndroidHost.Current;
            return host.DeniedPermissions.Contains(permission) && !host.GrantedPermissions.Contains(permission);
        }

        protected internal virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnNewIntent(Intent? intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
        }

        protected internal virtual Dialog? OnCreateDialog(int id)
        {
            return null;
        }

        protected internal virtual Dialog? OnCreateDialog(int id, Bundle? args)
        {
            return OnCreateDialog(id);
        }

        public virtual void OnAttachFragment(Fragment fragment)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        // Back is tracked on key down and turned into OnBackPressed when the key comes up.
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent? e)
        {
            if (keyCode == Keycode.Back)
            {
                BackTracking = true;
                return true;
            }
            return false;
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        FrameLayout NewContent()
        {
            return new FrameLayout(this) { Id = 16908290, LayoutParameters = new ViewGroup.LayoutParams(-1, -1) };
        }

        internal void CreateOptionsMenu()
        {
            var menu = new MenuBuilder();
            OptionsMenu = OnCreateOptionsMenu(menu) && OnPrepareOptionsMenu(menu) ? menu : null;
        }

        internal void DismissDialogs()
        {
            foreach (var dialog in AndroidHost.Current.DialogsOf(this))
            {
                dialog.Dismiss();
            }
        }
    }
}
