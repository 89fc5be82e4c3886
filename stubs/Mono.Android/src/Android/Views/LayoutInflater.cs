// Stand-in for Android.Views.LayoutInflater (Mono.Android): builds a view tree from a layout resource, by element name; the app's own views and fragments are found by reflection.
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly string[] Packages = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            // Each call makes a new inflater, where Android's From returns the context's one
            // LayoutInflater service.
            return new LayoutInflater(context);
        }

        public virtual View Inflate(int resource, ViewGroup? root)
        {
            return Inflate(resource, root, root != null);
        }

        public virtual View Inflate(int resource, ViewGroup? root, bool attachToRoot)
        {
            var top = AndroidHost.Current.Resources.Xml("layout", resource).Root!;
            // A merge layout goes into root even when attachToRoot is false, and a null root is
            // not checked, while Android throws InflateException in both cases.
            if (top.Name.LocalName == "merge")
            {
                AddChildren(top, root!);
                return root!;
            }
            var view = Create(top, root)!;
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View? Create(XElement element, ViewGroup? parent)
        {
            string name = element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            switch (name)
            {
                // The tag is dropped without giving any view focus, where Android requests focus
                // for the parent view.
                case "requestFocus":
                    return null;
                case "include":
                    // Only id and visibility override the included layout here, while Android also
                    // applies the include's layout_width and layout_height.
                    var included = Inflate(AndroidHost.Current.Resources.Id("layout", element.Attribute("layout")!.Value.Split('/')[1]), parent, false);
                    if (attrs["id"] is string id)
                    {
                        included.Id = AndroidHost.Current.Resources.ViewId(id);
                    }
                    if (attrs["visibility"] != null)
                    {
                        included.Visibility = attrs["visibility"] == "gone" ? ViewStates.Gone : attrs["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                    }
                    return included;
                case "fragment":
                    return CreateFragment(attrs["name"] ?? (string?)element.Attribute("class"), attrs, parent);
                case "view":
                    name = (string)element.Attribute("class")!;
                    break;
            }
            var type = ViewType(name, element);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            var view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context)!;
            if (ctor == null)
            {
                view.Apply(attrs);
            }
            view.XmlName = name;
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
            }
            return view;
        }

        void AddChildren(XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                var view = Create(child, group);
                if (view != null)
                {
                    group.AddView(view);
                }
            }
        }

        View CreateFragment(string? className, XmlAttributeSet attrs, ViewGroup? parent)
        {
            var activity = (Activity)context;
            var fragment = (Fragment)Activator.CreateInstance(AndroidHost.Current.FindType(className!) ?? throw new InflateException("Error inflating class fragment " + className))!;
            fragment.Id = attrs["id"] is string id ? AndroidHost.Current.Resources.ViewId(id) : -1;
            activity.FragmentManager.Add(fragment, null);
            fragment.OnCreate(null);
            // A fragment that makes no view gets an empty FrameLayout here, where Android throws
            // IllegalStateException.
            var view = fragment.OnCreateView(this, parent, null) ?? new Android.Widget.FrameLayout(context);
            if (view.Id == -1)
            {
                view.Id = fragment.Id;
            }
            view.Fragment = fragment;
            fragment.View = view;
            fragment.OnViewCreated(view, null);
            return view;
        }

        // A view class by element name: a platform widget by its simple name, the app's own class by its full name.
        // A platform widget the stand-in lacks becomes a layout if it holds views, a text view if it has text, else a plain view.
        static Type ViewType(string name, XElement element)
        {
            if (!name.Contains('.'))
            {
                return Packages.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t))
                    ?? (element.HasElements ? typeof(Android.Widget.FrameLayout) : element.Attribute(Resources.AndroidNs + "text") != null ? typeof(Android.Widget.TextView) : typeof(View));
            }
            var type = AndroidHost.Current.FindType(name);
            if (type != null && typeof(View).IsAssignableFrom(type))
            {
                return type;
            }
            if (name.StartsWith("android.", StringComparison.Ordinal) || name.StartsWith("androidx.", StringComparison.Ordinal))
            {
                return ViewType(name.Substring(name.LastIndexOf('.') + 1), element);
            }
            throw new InflateException("Binary XML file: Error inflating class " + name);
        }

        public class InflateException : Java.Lang.Exception
        {
            public InflateException(string message) : base(message)
            {
            }
        }
    }
}
