// Stands in for the Android system around one app: boots the app's assembly, runs its UI thread and activity stack, and takes typed commands.
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    public sealed class AndroidHost
    {
        readonly TextWriter output;
        readonly Dictionary<string, SharedPreferencesFile> preferences = new Dictionary<string, SharedPreferencesFile>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly Dictionary<string, Java.Lang.Object> services;
        readonly AlarmManager alarmManager = new AlarmManager();
        readonly NotificationManager notificationManager = new NotificationManager();
        readonly Type applicationType;
        Dictionary<string, Type>? types;
        (Activity Activity, string[] Permissions, int RequestCode)? pendingPermissions;

        // The app's data folder is BBT_DATA_DIR, else ./data; HOME points at its files folder, where Android puts the app's personal files.
        public AndroidHost(Assembly app, TextWriter output, string? dataDir = null)
        {
            lock (SharedPreferencesFile.Writing)
            {
                Current = this;
            }
            App = app;
            this.output = output;
            DataDir = System.IO.Path.GetFullPath(dataDir ?? Environment.GetEnvironmentVariable("BBT_DATA_DIR") ?? "data");
            Directory.CreateDirectory(System.IO.Path.Combine(DataDir, "files"));
            Environment.SetEnvironmentVariable("HOME", System.IO.Path.Combine(DataDir, "files"));
            Resources = new Resources(app);
            var manifest = app.GetManifestResourceNames().Contains("Properties/AndroidManifest.xml") ? XDocument.Load(app.GetManifestResourceStream("Properties/AndroidManifest.xml")!).Root : null;
            applicationType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null) ?? typeof(Application);
            PackageName = (string?)manifest?.Attribute("package") ?? (applicationType.Assembly == app ? applicationType : app.GetTypes().First()).Namespace!.ToLowerInvariant();
            VersionName = (string?)manifest?.Attribute(Resources.AndroidNs + "versionName") ?? app.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0] ?? "1.0";
            VersionCode = int.TryParse((string?)manifest?.Attribute(Resources.AndroidNs + "versionCode"), out var code) ? code : 1;
            Label = Resources.Resolve((string?)manifest?.Element("application")?.Attribute(Resources.AndroidNs + "label")) ?? PackageName;
            Theme = (string?)manifest?.Element("application")?.Attribute(Resources.AndroidNs + "theme");
            Launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Stack = new ActivityStack(this);
            foreach (var line in File.Exists(PermissionsFile) ? File.ReadAllLines(PermissionsFile) : Array.Empty<string>())
            {
                (line.StartsWith("granted ", StringComparison.Ordinal) ? GrantedPermissions : DeniedPermissions).Add(line.Substring(line.IndexOf(' ') + 1));
            }
            var vibrator = new Vibrator();
            services = new Dictionary<string, Java.Lang.Object>
            {
                [Context.AlarmService] = alarmManager,
                [Context.NotificationService] = notificationManager,
                [Context.ClipboardService] = new ClipboardManager(),
                [Context.ConnectivityService] = new Android.Net.ConnectivityManager(),
                [Context.VibratorService] = vibrator,
                [Context.VibratorManagerService] = new VibratorManager(vibrator)
            };
            Looper.Prepare();
            Looper = Looper.MainLooper;
            Commands = new Dictionary<string, Action<string[]>>(StringComparer.OrdinalIgnoreCase)
            {
                ["screen"] = _ => Print(Screen()),
                ["tap"] = a => Tap(a[0]),
                ["type"] = a => Type(a[0], string.Join(" ", a.Skip(1))),
                ["check"] = a => Check(a[0], a[1] == "on"),
                ["item"] = a => Item(a[0], int.Parse(a[1], CultureInfo.InvariantCulture)),
                ["dialog"] = a => AnswerDialog(a),
                ["menu"] = a => Menu(a[0]),
                ["back"] = _ => Back(),
                ["up"] = _ => Up(),
                ["url"] = a => WebView().Follow(a[0]),
                ["js"] = a => Js(a),
                ["intent"] = a => Stack.StartFromOutside(new Intent(Intent.ActionView, Android.Net.Uri.Parse(a[0])).AddCategory(Intent.CategoryBrowsable)),
                ["start"] = a => Stack.StartFromOutside(IntentOf(a)),
                ["result"] = a => EndOutside(a),
                ["network"] = a => NetworkOn = a[0] == "on",
                ["time"] = a => (TopDialog as TimePickerDialog ?? throw new UsageException("no time picker is open")).SetTime(int.Parse(a[0].Split(':')[0], CultureInfo.InvariantCulture), int.Parse(a[0].Split(':')[1], CultureInfo.InvariantCulture)),
                ["alarms"] = _ => Alarms(),
                ["fire"] = a => Fire(int.Parse(a[0], CultureInfo.InvariantCulture)),
                ["notification"] = a => TapNotification(int.Parse(a[0], CultureInfo.InvariantCulture)),
                // The app's notifications switched on or off in the system settings.
                ["notifications"] = a => SetPermission(Android.Manifest.Permission.PostNotifications, a[0] == "on")
            };
        }

        public static AndroidHost Current { get; private set; } = null!;

        public Assembly App { get; }

        public string DataDir { get; }

        public string PackageName { get; }

        public string VersionName { get; }

        public int VersionCode { get; }

        public Application Application { get; private set; } = null!;

        public Resources Resources { get; }

        public bool NetworkOn { get; set; } = true;

        internal Looper Looper { get; } = null!;

        public HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        public HashSet<string> DeniedPermissions { get; } = new HashSet<string>();

        // The user's answers to runtime permissions, kept in the data folder as a device keeps them across restarts; a data wipe forgets them.
        string PermissionsFile => System.IO.Path.Combine(DataDir, "runtime-permissions.txt");

        // Other apps on the device, by package name.
        public Dictionary<string, PackageInfo> InstalledPackages { get; } = new Dictionary<string, PackageInfo>();

        // Content providers of other apps, by authority.
        public Dictionary<string, Func<Android.Net.Uri, ICursor?>> Providers { get; } = new Dictionary<string, Func<Android.Net.Uri, ICursor?>>();

        // The typed commands, by name; each runs on the UI thread with the words after the name.
        public Dictionary<string, Action<string[]>> Commands { get; }

        public Activity? TopActivity => Stack.Top;

        public IReadOnlyList<Activity> Activities => Stack.Activities;

        public Dialog? TopDialog
        {
            get
            {
                lock (dialogs)
                {
                    // A dialog made from a context that is not an activity counts as shown over
                    // whatever activity is on top. Android refuses to show such a dialog unless it
                    // uses an overlay window type.
                    return dialogs.LastOrDefault(d => d.Context is not Activity owner || owner == Stack.Top);
                }
            }
        }

        internal ActivityStack Stack { get; }

        internal List<PendingIntent> PendingIntents { get; } = new List<PendingIntent>();

        internal string[]? PermissionsAsked => pendingPermissions?.Permissions.Where(p => !GrantedPermissions.Contains(p)).ToArray();

        internal string Label { get; }

        // The manifest's application theme, for activities that name none.
        internal string? Theme { get; }

        internal Type? Launcher { get; }

        internal PackageManager PackageManager { get; } = new PackageManager();

        /// <summary>
        /// The app gets a fixed uid here, while Android assigns each app its own uid at install
        /// time.
        /// </summary>
        internal ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo { Uid = 10123 };

        internal ContentResolver ContentResolver { get; } = new ContentResolver();

        internal IWindowManager WindowManager { get; } = new WindowManagerImpl();

        // Creates the [Application] class and calls OnCreate, then starts the launcher activity, or the activity or URI the words name.
        public void Boot(params string[] args)
        {
            Looper.MainLooper.Invoke(() =>
            {
                var ctor = applicationType.GetConstructor(new[] { typeof(nint), typeof(JniHandleOwnership) });
                Application = ctor != null ? (Application)ctor.Invoke(new object[] { JavaSide.Reserve(), JniHandleOwnership.DoNotTransfer }) : (Application)Activator.CreateInstance(applicationType)!;
                Application.OnCreate();
                var intent = args.Length == 0 ? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher) : IntentOf(args);
                Stack.StartFromOutside(intent);
            });
            Looper.MainLooper.WaitIdle();
        }

        // Runs one command line; false once the line is "quit".
        public bool Execute(string line)
        {
            var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (words.Length == 0)
            {
                return true;
            }
            string name = words[0];
            var args = words.Skip(1).ToArray();
            if (name.Equals("quit", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (name.Equals("wait", StringComparison.OrdinalIgnoreCase))
            {
                Thread.Sleep(int.Parse(args[0], CultureInfo.InvariantCulture));
            }
            else if (!Commands.TryGetValue(name, out var command))
            {
                Print("error unknown command " + name);
            }
            else
            {
                try
                {
                    Looper.MainLooper.Invoke(() => command(args));
                }
                catch (UsageException e)
                {
                    Print("error " + e.Message);
                }
                catch (IndexOutOfRangeException) when (args.Length == 0)
                {
                    Print("error " + name + " needs more words");
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
            Looper.MainLooper.WaitIdle();
            return true;
        }

        public void Run(TextReader input)
        {
            string? line;
            while ((line = input.ReadLine()) != null && Execute(line))
            {
            }
        }

        // What the screen shows now: the top activity's views, menu and any open dialog.
        public string Screen()
        {
            string text = "";
            Looper.MainLooper.Invoke(() => text = new ScreenWriter(this).Write());
            return text;
        }

        public void Print(string line)
        {
            lock (output)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }

        // Answers the runtime permission request the top activity made: granted or denied, as the user would in the system dialog.
        public void AnswerPermissionRequest(bool granted)
        {
            Looper.MainLooper.Invoke(() => AnswerPermissions(granted));
            Looper.MainLooper.WaitIdle();
        }

        // The user grants or denies the app a runtime permission, in the system dialog or the system settings.
        public void SetPermission(string permission, bool granted)
        {
            (granted ? GrantedPermissions : DeniedPermissions).Add(permission);
            (granted ? DeniedPermissions : GrantedPermissions).Remove(permission);
            File.WriteAllLines(PermissionsFile, GrantedPermissions.Select(p => "granted " + p).Concat(DeniedPermissions.Select(p => "denied " + p)));
        }

        // An exception the app let out on the UI thread: what would be a crash on Android is printed, and the host goes on.
        internal void Crash(Exception e)
        {
            if (e is TargetInvocationException { InnerException: not null } wrapped)
            {
                e = wrapped.InnerException;
            }
            if (!AndroidEnvironment.Raise(e))
            {
                Print("crash " + e.GetType().FullName + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }

        internal ISharedPreferences Preferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var file))
                {
                    preferences[name] = file = new SharedPreferencesFile(System.IO.Path.Combine(DataDir, "shared_prefs", name + ".xml"));
                }
                return file;
            }
        }

        internal Java.Lang.Object? GetSystemService(string name)
        {
            // Only the six services registered in the constructor are found here. Other names,
            // such as the window or layout inflater services, give null, where Android returns a
            // manager for them.
            return services.TryGetValue(name, out var service) ? service : null;
        }

        // A managed type by its full .NET name or its Java name, in the app and the assemblies it has loaded, case aside.
        internal Type? FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Prepend(App).SelectMany(Types).Where(t => typeof(Java.Lang.Object).IsAssignableFrom(t)))
                {
                    types.TryAdd(type.FullName!.Replace('+', '.'), type);
                    types.TryAdd(Intent.JavaName(type), type);
                }
            }
            return types.TryGetValue(name.StartsWith(".", StringComparison.Ordinal) ? PackageName + name : name, out var found) ? found : null;
        }

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.OfType<Type>();
            }
        }

        internal Type? FindActivity(string className)
        {
            var type = FindType(className);
            return type != null && typeof(Activity).IsAssignableFrom(type) ? type : null;
        }

        internal void ShowDialog(Dialog dialog)
        {
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
        }

        internal void HideDialog(Dialog dialog)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
            }
        }

        internal List<Dialog> DialogsOf(Activity activity)
        {
            lock (dialogs)
            {
                return dialogs.Where(d => d.Context == activity).ToList();
            }
        }

        // requestPermissions: granted ones are answered at once; otherwise the system asks the user and the activity pauses meanwhile.
        internal void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Looper.MainLooper.Post(() =>
            {
                var missing = permissions.Where(p => !GrantedPermissions.Contains(p)).ToArray();
                if (missing.Length == 0)
                {
                    activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray());
                    return;
                }
                pendingPermissions = (activity, permissions, requestCode);
                Stack.Pause(activity);
                Print("permission " + string.Join(" ", missing));
            });
        }

        void AnswerPermissions(bool granted)
        {
            if (pendingPermissions is not var (activity, permissions, requestCode))
            {
                throw new UsageException("no permission request is open");
            }
            pendingPermissions = null;
            // One answer covers every permission of the request that is not yet granted. Android
            // asks for each permission group in turn, so its user may grant some and deny others.
            foreach (var permission in permissions.Where(p => !GrantedPermissions.Contains(p)))
            {
                SetPermission(permission, granted);
            }
            activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied).ToArray());
            // As performResumeActivity, one finished in its callback is not resumed.
            if (activity == Stack.Top && !activity.IsFinishing)
            {
                Stack.Resume(activity);
            }
        }

        // An intent from words: an activity name or a URI, then key=value extras (true/false and whole numbers are typed).
        Intent IntentOf(string[] words)
        {
            Intent intent;
            var type = FindActivity(words[0]) ?? App.GetTypes().FirstOrDefault(t => t.Name == words[0] && typeof(Activity).IsAssignableFrom(t));
            if (type != null)
            {
                intent = new Intent(Application, type);
            }
            else if (words[0].Contains(':'))
            {
                intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(words[0]));
            }
            else
            {
                throw new UsageException("no activity " + words[0]);
            }
            return WithExtras(intent, words.Skip(1));
        }

        // Adds key=value extras (true/false and whole numbers are typed); a word without "=" is the data URI.
        static Intent WithExtras(Intent intent, IEnumerable<string> words)
        {
            foreach (var word in words)
            {
                int eq = word.IndexOf('=');
                if (eq < 0)
                {
                    intent.SetData(Android.Net.Uri.Parse(word));
                    continue;
                }
                string key = word.Substring(0, eq);
                string value = word.Substring(eq + 1);
                if (bool.TryParse(value, out var flag))
                {
                    intent.PutExtra(key, flag);
                }
                else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
                {
                    intent.PutExtra(key, number);
                }
                else
                {
                    intent.PutExtra(key, value);
                }
            }
            return intent;
        }

        // The other app's screen on top ends with a result code (ok, canceled or a number: ok is -1, firstuser 1) and key=value extras, as its setResult and finish would.
        void EndOutside(string[] args)
        {
            var outside = Stack.Top as OutsideActivity ?? throw new UsageException("no other app's screen is on top");
            if (!Enum.TryParse<Result>(args[0], true, out var code))
            {
                throw new UsageException("result takes ok, canceled or a number");
            }
            outside.SetResult(code, args.Length > 1 ? WithExtras(new Intent(), args.Skip(1)) : null);
            outside.Finish();
        }

        // The shown view with that id name ("name#N" for the N-th of several), looked for in the top dialog, then the top activity.
        View FindView(string id)
        {
            int index = 0;
            int hash = id.LastIndexOf('#');
            if (hash > 0)
            {
                index = int.Parse(id.Substring(hash + 1), CultureInfo.InvariantCulture);
                id = id.Substring(0, hash);
            }
            if (TopDialog == null && PermissionsAsked != null)
            {
                throw new UsageException("the permission dialog is open");
            }
            int number = Resources.Id("id", id);
            var roots = new List<View?>();
            if (TopDialog is Dialog dialog)
            {
                roots.Add(dialog.Content);
            }
            else
            {
                roots.Add(Stack.Top?.ActionBar?.CustomView);
                roots.Add(Stack.Top?.Content);
            }
            var found = roots.Where(r => r != null).SelectMany(r => Shown(r!)).Where(v => v.Id == number && number != 0).ElementAtOrDefault(index);
            return found ?? throw new UsageException("no view " + id + " on the screen");
        }

        T View<T>(string id) where T : View
        {
            return FindView(id) as T ?? throw new UsageException(id + " is not a " + typeof(T).Name);
        }

        internal static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            (view as AbsListView)?.LayoutRows();
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.ToList().SelectMany(Shown))
                {
                    yield return child;
                }
            }
        }

        void Back()
        {
            if (TopDialog == null && pendingPermissions != null)
            {
                AnswerPermissions(false);
                return;
            }
            Stack.Back();
        }

        void Tap(string id)
        {
            if (TopDialog == null && Preference(id) is Preference preference)
            {
                preference.PerformClick();
                return;
            }
            var view = FindView(id);
            if (!view.Enabled)
            {
                return;
            }
            if (view is CompoundButton button)
            {
                button.Toggle();
            }
            if (!view.Tap() && view is TextView text)
            {
                text.ClickSpan();
            }
        }

        // Text into a text view; a date picker takes yyyy-MM-dd.
        void Type(string id, string text)
        {
            if (FindView(id) is not DatePicker picker)
            {
                View<TextView>(id).Text = text;
                return;
            }
            if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                throw new UsageException("a date picker takes yyyy-MM-dd");
            }
            picker.UpdateDate(date.Year, date.Month - 1, date.Day);
        }

        void Check(string id, bool on)
        {
            if (TopDialog == null && Preference(id) is SwitchPreference preference)
            {
                if (preference.Checked != on)
                {
                    preference.PerformClick();
                }
                return;
            }
            // A disabled switch can't be changed, as a tap on it does nothing.
            var button = View<CompoundButton>(id);
            if (button.Enabled)
            {
                button.Checked = on;
            }
        }

        void Item(string id, int position)
        {
            var list = View<AbsListView>(id);
            list.LayoutRows();
            var row = list.GetChildAt(position) ?? throw new UsageException(id + " has no item " + position);
            list.PerformItemClick(row, position, list.Adapter!.GetItemId(position));
        }

        void AnswerDialog(string[] args)
        {
            if (TopDialog == null && pendingPermissions != null && args[0] is "positive" or "negative")
            {
                AnswerPermissions(args[0] == "positive");
                return;
            }
            var dialog = TopDialog as AlertDialog ?? throw new UsageException("no alert dialog is open");
            switch (args[0])
            {
                case "positive":
                    dialog.Press(-1);
                    break;
                case "negative":
                    dialog.Press(-2);
                    break;
                case "neutral":
                    dialog.Press(-3);
                    break;
                case "item":
                    dialog.Choose(int.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                default:
                    throw new UsageException("dialog takes positive, negative, neutral or item N");
            }
        }

        void Menu(string id)
        {
            var activity = Stack.Top ?? throw new UsageException("no activity");
            var item = activity.OptionsMenu?.Items.FirstOrDefault(i => i.Visible && i.ItemId == Resources.Id("id", id)) ?? throw new UsageException("no menu item " + id);
            activity.OnOptionsItemSelected(item);
        }

        void Up()
        {
            var activity = Stack.Top ?? throw new UsageException("no activity");
            if (activity.ActionBar is not { Showing: true } bar || !(bar.HomeAsUp || bar.HomeButton))
            {
                throw new UsageException("the action bar has no up button");
            }
            activity.OnOptionsItemSelected(new MenuItemImpl(Android.Resource.Id.Home, null, true));
        }

        // The alarms set, soonest first: request code, local time and what each sends.
        void Alarms()
        {
            foreach (var (time, operation) in alarmManager.Alarms.OrderBy(a => a.Time))
            {
                Print("alarm " + operation.RequestCode + " " + DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + operation);
            }
            if (alarmManager.Alarms.Count == 0)
            {
                Print("no alarms");
            }
        }

        // The alarm with that request code goes off now: it is taken off the list and its pending intent is sent.
        void Fire(int requestCode)
        {
            var alarm = alarmManager.Alarms.OrderBy(a => a.Time).FirstOrDefault(a => a.Operation.RequestCode == requestCode);
            if (alarm.Operation == null)
            {
                throw new UsageException("no alarm " + requestCode);
            }
            alarmManager.Alarms.Remove(alarm);
            alarm.Operation.Send();
        }

        // A tap on a shown notification sends its content intent; an auto-cancel one goes away.
        void TapNotification(int id)
        {
            if (!notificationManager.Shown.TryGetValue(id, out var notification))
            {
                throw new UsageException("no notification " + id);
            }
            if (notification.AutoCancel)
            {
                notificationManager.Shown.Remove(id);
            }
            notification.ContentIntent?.Send();
        }

        WebView WebView()
        {
            var activity = Stack.Top ?? throw new UsageException("no activity");
            return (activity.Content == null ? null : Shown(activity.Content).OfType<WebView>().FirstOrDefault()) ?? throw new UsageException("no web view on the screen");
        }

        void Js(string[] args)
        {
            var result = WebView().CallJavascript(args[0], args[1], args.Skip(2).ToArray());
            if (result != null)
            {
                Print("js " + result);
            }
        }

        Preference? Preference(string key)
        {
            var content = Stack.Top?.Content;
            return content == null ? null : Shown(content).Select(v => (v.Fragment as PreferenceFragment)?.FindPreference(key)).FirstOrDefault(p => p != null);
        }

        // A command used wrongly: printed as an error line, not as a crash of the app.
        sealed class UsageException : Exception
        {
            public UsageException(string message) : base(message)
            {
            }
        }
    }
}
