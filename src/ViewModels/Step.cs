/*
 * Represents one node in a tree of steps, with its child steps held in an observable collection.
 * Every property setter goes through SetProperty, so bound views are told of a change only when
 * the value actually differs. The constructor fills in display defaults, and RequestEditMode
 * passes an edit request on to whoever handles RequestEdit.
 */
using Prism.Mvvm;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Resources;
using UserNotification.Events;
using UserNotification.Interfaces;
using InplaceEditBoxLib.Interfaces;
using InplaceEditBoxLib.Events;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class Step : BindableBase, IEditBox, INotifyableViewModel
    {

        private string _method;
        /// <summary>
        /// Starts null because the constructor never creates it, so a collection must be assigned
        /// before sub-steps are added.
        /// </summary>
        private ObservableCollection<Step> _children;
        private string _name;
        private bool _isEnabled;
        private string _state;
        private bool _isExpanded;
        private bool _reportResults;


        public string Method
        {
            get => _method;
            set => SetProperty(ref _method, value);
        }
        public ObservableCollection<Step> Children
        {
            get => _children;
            set => SetProperty(ref _children, value);
        }
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
        public string State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        public event RequestEditEventHandler RequestEdit;
        public event ShowNotificationEventHandler ShowNotificationMessage;
        public bool ReportResults
        {
            get { return _reportResults; }
            set { SetProperty(ref _reportResults, value); }
        }

        public Step()
        {
            // A new Guid for each instance keeps default names distinct among siblings.
            Name = $"step {Guid.NewGuid()}";
            State = "stat :V";
            ReportResults = true;
            Method = "Default";
            IsExpanded = true;
        }


        public void RequestEditMode(RequestEditEvent request)
        {
            // With no subscriber, the null-conditional call makes the request do nothing.
            RequestEdit?.Invoke(this, new RequestEdit(request));
        }
    }
}
