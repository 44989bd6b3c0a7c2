/*
 * Log display. A Serilog sink writes each event as one text line into a shared collection, and
 * LoggerPane, docked at the bottom, lists that collection. StatisticsPane shows its type name, and
 * ThemeableRestorableWindow lets a given element drag the window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using IDEA.UI.Docking.Model;
using Serilog.Core;
using Serilog.Events;

namespace IDEA.UI.Wpf.Views
{
    // Collects the log events for LoggerPane; Events is changed under its own lock, from any thread.
    public class LoggerPaneSink : ILogEventSink
    {
        public static LoggerPaneSink Instance { get; } = new LoggerPaneSink();

        public ObservableCollection<string> Events { get; } = new ObservableCollection<string>();

        public void Emit(LogEvent logEvent)
        {
            // Gives lines like "14:03:07.250 [Information] Started".
            lock (Events) Events.Add($"{logEvent.Timestamp:HH:mm:ss.fff} [{logEvent.Level}] {logEvent.RenderMessage()}");
        }
    }

    [AvalonDockAnchorable(Strategy = AnchorableStrategy.Bottom)]
    public class LoggerPane : UserControl
    {
        public LoggerPane()
        {
            var events = LoggerPaneSink.Instance.Events;
            // Using the collection itself as the lock makes WPF take the same lock as Emit, so
            // lines added from worker threads reach the ListBox. This must run on the UI thread
            // before the binding below.
            BindingOperations.EnableCollectionSynchronization(events, events);
            Content = new ListBox { ItemsSource = events };
        }
    }

    public class StatisticsPane : UserControl
    {
        public StatisticsPane() => Content = nameof(StatisticsPane);
    }
}

namespace IDEA.UI.Wpf.Behaviors
{
    public class ThemeableRestorableWindow : Window
    {
        /// <summary>
        /// DragMove is valid only while the left button is down, which this handler guarantees.
        /// </summary>
        public void SetMoveableFromAnywhereThumb(UIElement element) => element.MouseLeftButtonDown += (s, e) => DragMove();
    }
}
