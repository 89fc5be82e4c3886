// Stand-in for Android.Content.Intent (Mono.Android): what to start, with its action, data, flags and extras.
using System.Reflection;
using Android.Host;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal readonly Bundle Extras = new Bundle();
        internal readonly List<string> Categories = new List<string>();
        internal ActivityFlags Flags;
        internal string? Package;

        public Intent()
        {
        }

        public Intent(string? action)
        {
            Action = action;
        }

        public Intent(string? action, Android.Net.Uri? uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            SetClass(packageContext, type);
        }

        public virtual string? Action { get; private set; }

        public virtual Android.Net.Uri? Data { get; private set; }

        public virtual ComponentName? Component { get; private set; }

        public virtual Intent? Selector { get; set; }

        public virtual Intent SetAction(string? action)
        {
            Action = action;
            return this;
        }

        public virtual Intent SetData(Android.Net.Uri? data)
        {
            Data = data;
            return this;
        }

        public virtual Intent SetClass(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext.PackageName, JavaName(type)) { Type = type };
            return this;
        }

        public virtual Intent SetComponent(ComponentName? component)
        {
            if (component != null && component.Type == null)
            {
                component.Type = AndroidHost.Current.FindActivity(component.ClassName);
            }
            Component = component;
            return this;
        }

        public virtual Intent SetSelector(Intent? selector)
        {
            Selector = selector;
            return this;
        }

        public virtual Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public virtual Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public virtual Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public virtual Intent PutExtra(string name, bool value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public virtual Intent PutExtra(string name, int value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public virtual Intent PutExtra(string name, string? value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public virtual Intent PutParcelableArrayListExtra(string name, IList<IParcelable>? value)
        {
            Extras.Values[name] = value;
            return this;
        }

        public virtual IList<IParcelable>? GetParcelableArrayListExtra(string name)
        {
            return Extras.Values.TryGetValue(name, out var value) ? value as IList<IParcelable> : null;
        }

        public virtual Intent PutExtras(Intent src)
        {
            foreach (var pair in src.Extras.Values)
            {
                Extras.Values[pair.Key] = pair.Value;
            }
            return this;
        }

        public virtual bool GetBooleanExtra(string name, bool defaultValue)
        {
            return Extras.GetBoolean(name, defaultValue);
        }

        public virtual int GetIntExtra(string name, int defaultValue)
        {
            return Extras.GetInt(name, defaultValue);
        }

        public virtual string? GetStringExtra(string name)
        {
            return Extras.GetString(name);
        }

        // Reads an intent URI as Intent.toUri writes it ("intent:…#Intent;…;end"); any other URI is viewed as it is.
        public static Intent ParseUri(string uri, IntentUriType flags)
        {
            // The flags argument is ignored in this stub, and only a URI that starts with intent:
            // and has an #Intent; fragment is read this way; Android strips the intent: prefix
            // only when IntentUriType.Scheme is passed, and also reads an #Intent; fragment on
            // other URIs.
            int mark = uri.LastIndexOf("#Intent;", StringComparison.Ordinal);
            if (!uri.StartsWith("intent:", StringComparison.Ordinal) || mark < 0)
            {
                return new Intent(ActionView, Android.Net.Uri.Parse(uri));
            }
            var intent = new Intent(ActionView);
            string data = uri.Substring("intent:".Length, mark - "intent:".Length);
            foreach (var part in uri.Substring(mark + "#Intent;".Length).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq);
                string value = System.Uri.UnescapeDataString(part.Substring(eq + 1));
                switch (key)
                {
                    case "scheme":
                        data = value + ":" + data;
                        break;
                    case "action":
                        intent.Action = value;
                        break;
                    case "category":
                        intent.Categories.Add(value);
                        break;
                    case "package":
                        intent.Package = value;
                        break;
                    case "component":
                        var slash = value.IndexOf('/');
                        var cls = value.Substring(slash + 1);
                        var pkg = value.Substring(0, slash);
                        intent.SetComponent(new ComponentName(pkg, cls.StartsWith(".") ? pkg + cls : cls));
                        break;
                    // Other keys, such as launchFlags or a selector, are dropped in this stub,
                    // while Android's parseUri applies them to the intent.
                    default:
                        if (key.Length > 2 && key[1] == '.')
                        {
                            // Only B., i. and l. extras get their types here; Android also types
                            // b., c., d., f. and s. extras, which this stub keeps as strings.
                            intent.Extras.Values[key.Substring(2)] = key[0] switch
                            {
                                'B' => bool.Parse(value),
                                'i' => int.Parse(value),
                                'l' => long.Parse(value),
                                _ => value
                            };
                        }
                        break;
                }
            }
            if (data.Length > 0)
            {
                intent.Data = Android.Net.Uri.Parse(data);
            }
            return intent;
        }

        /// <summary>
        /// Gives the action, target and details joined by spaces, unlike Android's Intent.toString,
        /// which writes the "Intent { act=… }" form.
        /// </summary>
        public override string ToString()
        {
            string? target = Component != null && Component.Type == null ? Component.PackageName + "/" + Component.ClassName : Package;
            return string.Join(" ", new[] { Action, target, Details() }.Where(s => !string.IsNullOrEmpty(s)));
        }

        // The same intent as the system matches them (pending intents, alarms): action, data, component and categories, extras aside.
        internal bool FilterEquals(Intent other)
        {
            // The package, the MIME type and the component's package are not compared here, though
            // Android's filterEquals compares them.
            return Action == other.Action && Data?.ToString() == other.Data?.ToString() && Component?.ClassName == other.Component?.ClassName && Categories.ToHashSet().SetEquals(other.Categories);
        }

        // The data and extras, as the host prints them.
        internal string Details()
        {
            var extras = Extras.Values.Select(p => p.Key + "=" + (p.Value is bool b ? (b ? "true" : "false") : p.Value));
            return string.Join(" ", extras.Prepend(Data?.ToString()).Where(s => !string.IsNullOrEmpty(s)));
        }

        // The Java class name a managed class is registered under: its [Register] or [Activity(Name)] name, else its namespace in lower case.
        internal static string JavaName(Type type)
        {
            var name = type.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name ?? type.GetCustomAttribute<Android.App.ActivityAttribute>()?.Name;
            return name?.Replace('/', '.') ?? (type.Namespace?.ToLowerInvariant() + "." + type.Name);
        }
    }
}
