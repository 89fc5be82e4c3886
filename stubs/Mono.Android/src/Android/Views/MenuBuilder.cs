// Stands in for Android's menu implementation (com.android.internal.view.menu.MenuBuilder): the items of an options menu.
namespace Android.Views
{
    internal sealed class MenuBuilder : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();

        public IMenuItem? FindItem(int id)
        {
            return Items.FirstOrDefault(i => i.ItemId == id);
        }
    }
}
