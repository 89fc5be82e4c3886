// Stand-in for Android.Views.MenuInflater (Mono.Android): adds the items of a menu resource file.
using Android.Content.Res;
using Android.Host;

namespace Android.Views
{
    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater()
        {
        }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            var resources = AndroidHost.Current.Resources;
            // Items of nested sub-menus join this one menu, while Android builds sub-menus for
            // them.
            foreach (var item in resources.Xml("menu", menuRes).Descendants("item"))
            {
                string? id = (string?)item.Attribute(Resources.AndroidNs + "id");
                string? title = resources.Resolve((string?)item.Attribute(Resources.AndroidNs + "title"));
                ((MenuBuilder)menu).Items.Add(new MenuItemImpl(id == null ? 0 : resources.ViewId(id), title, (string?)item.Attribute(Resources.AndroidNs + "visible") != "false"));
            }
        }
    }
}
