// Stand-in for InplaceEditBoxLib and its UserNotification part (not served here): the edit
// request events and an edit box that turns into a text box to rename its item.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InplaceEditBoxLib.Events;
using InplaceEditBoxLib.Interfaces;

namespace InplaceEditBoxLib.Events
{
    public enum RequestEditEvent { StartEditMode }

    public class RequestEdit : EventArgs
    {
        public RequestEdit(RequestEditEvent request) => Request = request;

        public RequestEditEvent Request { get; }
    }

    public delegate void RequestEditEventHandler(object sender, RequestEdit e);
}

namespace InplaceEditBoxLib.Interfaces
{
    public interface IEditBox
    {
        event RequestEditEventHandler RequestEdit;
    }
}

namespace UserNotification.Events
{
    public delegate void ShowNotificationEventHandler(object sender, EventArgs e);
}

namespace UserNotification.Interfaces
{
    public interface INotifyableViewModel
    {
        event UserNotification.Events.ShowNotificationEventHandler ShowNotificationMessage;
    }
}

namespace InplaceEditBoxLib.Views
{
    // Shows Text; when its item (the DataContext) raises RequestEdit it becomes a text box, where
    // Enter runs RenameCommand with (new text, item) and Escape leaves the item as it was.
    public class EditBox : ContentControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(EditBox), new PropertyMetadata((d, e) => ((EditBox)d).ShowText()));

        public static readonly DependencyProperty RenameCommandProperty = DependencyProperty.Register(
            nameof(RenameCommand), typeof(ICommand), typeof(EditBox));

        public EditBox()
        {
            DataContextChanged += (s, e) =>
            {
                if (e.OldValue is IEditBox old) old.RequestEdit -= StartEdit;
                if (e.NewValue is IEditBox item) item.RequestEdit += StartEdit;
            };
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        public ICommand RenameCommand { get => (ICommand)GetValue(RenameCommandProperty); set => SetValue(RenameCommandProperty, value); }

        private void ShowText() => Content = new TextBlock { Text = Text };

        private void StartEdit(object sender, RequestEdit e)
        {
            var box = new TextBox { Text = Text };
            box.PreviewKeyDown += (s, key) =>
            {
                if (key.Key == Key.Enter) RenameCommand?.Execute(Tuple.Create<string, object>(box.Text, DataContext));
                if (key.Key == Key.Enter || key.Key == Key.Escape) ShowText();
            };
            box.Loaded += (s, _) => { box.Focus(); box.SelectAll(); };
            Content = box;
        }
    }
}
