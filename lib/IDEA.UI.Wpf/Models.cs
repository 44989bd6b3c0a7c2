/*
 * Shared models. ProgressReporter is the bindable state that the progress dialog shows, and that
 * running work updates through IProgressReporter. The other types are a data holder, a named
 * value, and the app-wide closing event.
 */
using System.ComponentModel;
using Prism.Events;
using Prism.Mvvm;

namespace IDEA.CommonModels.Interfaces.Progress
{
    public interface IProgressReporter
    {
        void Determinate(string message, double percentage);

        void Indeterminate(string message);

        void Close();
    }

    public class ProgressReporter : BindableBase, IProgressReporter
    {
        private bool _isIndeterminate;
        private double _percentage;
        private string _statusMessage;
        private bool _isClosed;

        /// <summary>
        /// Minimum and Maximum are set only here, and the progress bar reads them once.
        /// </summary>
        public ProgressReporter(bool isCancelable, double minimum, double maximum, bool isIndeterminate, string statusMessage)
        {
            IsCancelable = isCancelable;
            Minimum = minimum;
            Maximum = maximum;
            IsIndeterminate = isIndeterminate;
            StatusMessage = statusMessage;
        }

        public bool IsCancelable { get; }

        public double Minimum { get; }

        public double Maximum { get; }

        public bool IsIndeterminate { get => _isIndeterminate; set => SetProperty(ref _isIndeterminate, value); }

        public double Percentage { get => _percentage; set => SetProperty(ref _percentage, value); }

        public string StatusMessage { get => _statusMessage; set => SetProperty(ref _statusMessage, value); }

        /// <summary>
        /// Only Close sets this, and only to true, so a closed reporter stays closed.
        /// </summary>
        public bool IsClosed { get => _isClosed; private set => SetProperty(ref _isClosed, value); }

        /// <summary>
        /// Percentage is on the Minimum–Maximum scale that the bar uses; with 0–100, passing 42.6
        /// shows "43%".
        /// </summary>
        public void Determinate(string message, double percentage)
        {
            StatusMessage = message;
            Percentage = percentage;
            IsIndeterminate = false;
        }

        public void Indeterminate(string message)
        {
            StatusMessage = message;
            // Percentage keeps its old value, so a later Determinate call should pass a fresh one.
            IsIndeterminate = true;
        }

        /// <summary>
        /// The dialog closes its window on this change notice.
        /// </summary>
        public void Close() => IsClosed = true;
    }

    public class ProgressTaskParameters { }
}

namespace IDEA.CommonModels.Editor
{
    public class EditorHexItem { }
}

namespace IDEA.MVVM
{
    public class ObjectWrapperModel
    {
        public ObjectWrapperModel(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}

namespace IDEA.UI.Events
{
    public class AppClosingEvent : PubSubEvent<CancelEventArgs>
    {
        /// <summary>
        /// A single static instance shared directly by publishers and subscribers, not taken from
        /// an event aggregator. A subscriber can veto closing by setting Cancel on the arguments.
        /// </summary>
        public static AppClosingEvent Instance { get; } = new AppClosingEvent();
    }
}
