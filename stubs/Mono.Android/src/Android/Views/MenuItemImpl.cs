// Stands in for Android's menu item implementation (com.android.internal.view.menu.MenuItemImpl).
namespace Android.Views
{
    internal sealed class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        internal MenuItemImpl(int id, string? title, bool visible)
        {
            ItemId = id;
            Title = title;
            Visible = visible;
        }

        public int ItemId { get; }

        internal string? Title { get; }

        internal bool Visible { get; private set; }

        public IMenuItem SetVisible(bool visible)
        {
            Visible = visible;
            return this;
        }
    }
}
