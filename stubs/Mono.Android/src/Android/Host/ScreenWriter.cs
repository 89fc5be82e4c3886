// Stands in for the display: writes what the top activity and any open dialog show, as indented text lines.
using System.Text;
using Android.App;
using Android.Preferences;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    internal sealed class ScreenWriter
    {
        readonly AndroidHost host;
        readonly StringBuilder text = new StringBuilder();

        internal ScreenWriter(AndroidHost host)
        {
            this.host = host;
        }

        internal string Write()
        {
            var activity = host.TopActivity;
            if (activity == null)
            {
                Line(0, "no activity");
            }
            else if (activity is OutsideActivity)
            {
                Line(0, "outside " + activity.Intent);
            }
            else
            {
                Line(0, "activity " + activity.GetType().Name + Quote(activity.Title));
                if (activity.ActionBar is { Showing: true } bar)
                {
                    Line(1, "actionbar" + (bar.ShowTitle ? Quote(bar.Title) : "") + (bar.HomeAsUp || bar.HomeButton ? " up" : ""));
                    if (bar.ShowCustom && bar.CustomView != null)
                    {
                        View(bar.CustomView, 2);
                    }
                }
                foreach (var child in activity.Content?.Children.ToList() ?? new List<View>())
                {
                    View(child, 1);
                }
                foreach (var item in activity.OptionsMenu?.Items.Where(i => i.Visible) ?? Enumerable.Empty<MenuItemImpl>())
                {
                    Line(1, "menu " + IdName(item.ItemId) + Quote(item.Title));
                }
            }
            if (host.TopDialog is Dialog dialog)
            {
                Dialog(dialog);
            }
            else if (host.PermissionsAsked is string[] permissions)
            {
                Line(0, "dialog permission " + string.Join(" ", permissions));
                Line(1, "positive \"Allow\"");
                Line(1, "negative \"Don't allow\"");
            }
            return text.ToString().TrimEnd('\n');
        }

        void Dialog(Dialog dialog)
        {
            var alert = dialog as AlertDialog;
            Line(0, "dialog " + dialog.GetType().Name + Quote(dialog.Title) + Quote(alert?.Message));
            if (alert != null)
            {
                foreach (var button in alert.Buttons)
                {
                    Line(1, (button.Key == -1 ? "positive" : button.Key == -2 ? "negative" : "neutral") + Quote(button.Value.Text));
                }
                for (int i = 0; i < (alert.Items?.Length ?? 0); i++)
                {
                    Line(1, "item " + i + Quote(alert.Items![i]) + (alert.ListView?.CheckedItemPosition == i ? " checked" : ""));
                }
            }
            foreach (var child in dialog.Content?.Children.ToList() ?? new List<View>())
            {
                View(child, 1);
            }
        }

        // One line per view with an id, a text or a state worth seeing; plain unnamed layouts only pass their depth on.
        void View(View view, int depth)
        {
            if (view.Fragment is PreferenceFragment fragment)
            {
                Preferences(fragment.PreferenceManager.Root, depth);
                return;
            }
            (view as AbsListView)?.LayoutRows();
            var parts = new List<string>();
            string? id = view.Id == -1 ? null : IdName(view.Id);
            if (id != null)
            {
                parts.Add(id);
            }
            switch (view)
            {
                case TextView textView:
                    parts.Add(Quote(textView.Text).Trim());
                    if (textView.Text.Length == 0 && textView.Hint != null)
                    {
                        parts.Add("hint" + Quote(textView.Hint));
                    }
                    break;
                case WebView webView:
                    parts.Add("url=" + webView.Url + string.Concat((webView.Headers ?? new Dictionary<string, string>()).Select(h => " " + h.Key + "=" + h.Value)));
                    break;
                case ImageView { Drawable.Name: not null } image:
                    parts.Add("image=" + image.Drawable!.Name);
                    break;
                case DatePicker picker:
                    parts.Add("date=" + new DateTime(picker.Year, picker.Month + 1, picker.DayOfMonth).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case ProgressBar progress:
                    parts.Add("progress=" + progress.Progress + "/" + progress.Max);
                    break;
            }
            if (view is CompoundButton button)
            {
                parts.Add(button.Checked ? "on" : "off");
            }
            if (view.Visibility != ViewStates.Visible)
            {
                parts.Add(view.Visibility == ViewStates.Gone ? "gone" : "invisible");
            }
            if (!view.Enabled)
            {
                parts.Add("disabled");
            }
            bool plain = view is ViewGroup && view is not AdapterView && id == null && !view.Clickable;
            if (!plain)
            {
                Line(depth, view.GetType().Name + " " + string.Join(" ", parts.Where(p => p.Length > 0)));
            }
            if (view.Visibility != ViewStates.Visible || view is not ViewGroup group)
            {
                return;
            }
            int position = 0;
            foreach (var child in group.Children.ToList())
            {
                if (view is AdapterView)
                {
                    Line(depth + 1, "item " + position++);
                    View(child, depth + 2);
                }
                else
                {
                    View(child, plain ? depth : depth + 1);
                }
            }
        }

        void Preferences(PreferenceGroup group, int depth)
        {
            foreach (var preference in group.Children)
            {
                var parts = new List<string> { preference is PreferenceCategory ? "category" : "preference" };
                if (preference.Key != null)
                {
                    parts.Add(preference.Key);
                }
                parts.Add(Quote(preference.Title).Trim());
                parts.Add(Quote(preference.Summary).Trim());
                if (preference is SwitchPreference toggle)
                {
                    parts.Add(toggle.Checked ? "on" : "off");
                }
                if (!preference.Enabled)
                {
                    parts.Add("disabled");
                }
                Line(depth, string.Join(" ", parts.Where(p => p.Length > 0)));
                if (preference is PreferenceCategory category)
                {
                    Preferences(category, depth + 1);
                }
            }
        }

        string? IdName(int id)
        {
            return id == Android.Resource.Id.Home ? "home" : host.Resources.Name("id", id) ?? id.ToString();
        }

        void Line(int depth, string line)
        {
            text.Append(' ', depth * 2).Append(line).Append('\n');
        }

        // A text as one quoted line, cut at 100 characters.
        static string Quote(string? value)
        {
            if (value == null)
            {
                return "";
            }
            value = value.Replace("\n", "\\n");
            return " \"" + (value.Length > 100 ? value.Substring(0, 100) + "…" : value) + "\"";
        }
    }
}
