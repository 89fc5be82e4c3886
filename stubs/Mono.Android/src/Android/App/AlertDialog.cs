// Stand-in for Android.App.AlertDialog (Mono.Android): a title, a message, up to three buttons and a list of items; a button press closes it.
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        internal readonly SortedDictionary<int, (string Text, EventHandler<DialogClickEventArgs>? Handler)> Buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>?)>();
        internal string[]? Items;
        internal EventHandler<DialogClickEventArgs>? ItemsHandler;
        ListView? listView;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public virtual ListView? ListView => listView;

        internal string? Message { get; private set; }

        public virtual void SetMessage(string? message)
        {
            Message = message;
        }

        public virtual void SetButton(string text, EventHandler<DialogClickEventArgs>? handler)
        {
            Buttons[-1] = (text, handler);
        }

        public virtual void SetButton2(string text, EventHandler<DialogClickEventArgs>? handler)
        {
            Buttons[-2] = (text, handler);
        }

        // The host's "dialog positive|negative|neutral": the handler runs, then the dialog closes.
        internal void Press(int which)
        {
            if (!Buttons.TryGetValue(which, out var button))
            {
                throw new ArgumentException("the dialog has no such button");
            }
            button.Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        // The host's "dialog item N": a single-choice list checks the item and stays open, a plain list closes.
        internal void Choose(int position)
        {
            if (Items == null || position < 0 || position >= Items.Length)
            {
                throw new ArgumentException("the dialog has no such item");
            }
            if (listView != null)
            {
                listView.CheckedItemPosition = position;
                ItemsHandler?.Invoke(this, new DialogClickEventArgs(position));
                return;
            }
            ItemsHandler?.Invoke(this, new DialogClickEventArgs(position));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                this.context = context;
                dialog = new AlertDialog(context);
            }

            /// <summary>
            /// Builder changes one AlertDialog as each setter runs, and Create returns that same
            /// dialog on every call, unlike Android, whose Builder.create makes a new dialog from
            /// the builder's settings each time.
            /// </summary>
            public virtual AlertDialog Create()
            {
                return dialog;
            }

            public virtual Builder SetTitle(string? title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public virtual Builder SetMessage(string? message)
            {
                dialog.SetMessage(message);
                return this;
            }

            public virtual Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs>? handler)
            {
                dialog.Buttons[-1] = (text, handler);
                return this;
            }

            public virtual Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs>? handler)
            {
                return SetPositiveButton(context.GetString(textId), handler);
            }

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs>? handler)
            {
                dialog.Buttons[-2] = (text, handler);
                return this;
            }

            public virtual Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs>? handler)
            {
                return SetNegativeButton(context.GetString(textId), handler);
            }

            public virtual Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs>? handler)
            {
                dialog.Items = items;
                dialog.ItemsHandler = handler;
                dialog.listView = new ListView(context) { SingleChoice = true, CheckedItemPosition = checkedItem };
                return this;
            }
        }
    }
}
