/*
 * Renamable list item that exposes a name, a display name and a read-only flag for an in-place
 * edit box. The owning view model calls RequestEditMode to fire RequestEdit, which starts editing.
 * The edit box then invokes OnRenameCommand with the new text, and that text replaces both the
 * name and the display name.
 */
using InplaceEditBoxLib.Events;
using InplaceEditBoxLib.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using System;
using UserNotification.Events;
using UserNotification.Interfaces;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class TestItem : BindableBase, IEditBox, INotifyableViewModel
    {
        private string _name;
        private string _displayName;
        private bool _isReadOnly;

        public event RequestEditEventHandler RequestEdit;
        public event ShowNotificationEventHandler ShowNotificationMessage;

        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }
        public bool IsReadOnly { get => _isReadOnly; set => SetProperty(ref _isReadOnly, value); }
        public DelegateCommand<object> OnRenameCommand { get; set; }

        public TestItem(string name)
        {
            Name = name;
            // For "Item 1" this gives "Item 1 + ITEM 1". A null name would throw at ToUpper.
            DisplayName = Name + " + " + Name.ToUpper();
            IsReadOnly = false;
            OnRenameCommand = new DelegateCommand<object>(OnRename);
        }

        private void OnRename(object obj)
        {
            Console.WriteLine();
            // Anything other than a Tuple<string, object> whose second item is a TestItem is
            // ignored.
            if (!(obj is Tuple<string,object> e)) return;
            if (!(e.Item2 is TestItem)) return;
            // The assignment runs right to left, so Name is set first and then DisplayName takes
            // the same text.
            DisplayName = Name = e.Item1;
        }

        public void RequestEditMode(RequestEditEvent requestEditEvent)
        {
            // The null-conditional call makes this a no-op when no edit box has subscribed.
            RequestEdit?.Invoke(this, new RequestEdit(requestEditEvent));
        }
    }
}
