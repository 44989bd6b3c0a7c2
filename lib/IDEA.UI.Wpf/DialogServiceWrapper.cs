/*
 * Builds the application's modal dialogs: Win32 file pickers, message boxes, and windows assembled
 * in code by CreateWindow from a vertical stack of controls. Every dialog takes its title, message
 * and owner from a DialogRaiseParameters, and falls back to the application's main window when no
 * owner is given. The settings dialog turns the views registered for LayoutService's settings
 * region into tabs. The progress dialog binds to a ProgressReporter while an asynchronous work
 * delegate runs, and it ties closing the window to cancelling that work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using IDEA.CommonModels.Interfaces.Progress;
using Microsoft.Win32;
using Prism.Regions;

namespace IDEA.UI.Wpf.Services
{
    public class DialogRaiseParameters
    {
        public DialogRaiseParameters(string title, string message = "", Window owner = null, bool isWarning = false)
        {
            Title = title;
            Message = message;
            Owner = owner;
            IsWarning = isWarning;
        }

        public string Title { get; }

        public string Message { get; }

        // The main window when null.
        public Window Owner { get; }

        public bool IsWarning { get; }
    }

    public class DialogServiceWrapper
    {
        private readonly IRegionViewRegistry _registry;

        /// <summary>
        /// The registry is read only by RaiseSettings.
        /// </summary>
        public DialogServiceWrapper(IRegionViewRegistry registry) => _registry = registry;

        // Each returns the chosen path, or null when cancelled.
        public static string RaiseOpenFileDialog(string title, string extension) => RaiseFileDialog(new OpenFileDialog(), title, extension);

        /// <summary>
        /// The preset FileName is the suggested name; RaiseFileDialog fills in the title and the
        /// filter.
        /// </summary>
        public static string RaiseSaveFileDialog(string title, string extension, string defaultName) =>
            RaiseFileDialog(new SaveFileDialog { FileName = defaultName }, title, extension);

        public void AlertUser(DialogRaiseParameters parameters) => MessageBox.Show(Owner(parameters), parameters.Message, parameters.Title,
            MessageBoxButton.OK, parameters.IsWarning ? MessageBoxImage.Warning : MessageBoxImage.Information);

        /// <summary>
        /// Returns the button pressed; closing the box from its title bar counts as Cancel.
        /// </summary>
        public MessageBoxResult RaiseUnsavedChanges(DialogRaiseParameters parameters) => MessageBox.Show(Owner(parameters), parameters.Message,
            parameters.Title, MessageBoxButton.YesNoCancel, parameters.IsWarning ? MessageBoxImage.Warning : MessageBoxImage.Question);

        public List<T> RaiseEnumerableSelection<T>(DialogRaiseParameters parameters, IEnumerable<T> items, bool multipleSelection)
        {
            // Extended lets Ctrl and Shift pick several items.
            var list = new ListBox { ItemsSource = items, SelectionMode = multipleSelection ? SelectionMode.Extended : SelectionMode.Single };
            var ok = new Button { Content = "OK", IsDefault = true };
            var window = CreateWindow(parameters, new TextBlock { Text = parameters.Message }, list, ok);
            // Setting DialogResult closes the modal window and makes ShowDialog return true;
            // IsDefault lets Enter do the same.
            ok.Click += (s, e) => window.DialogResult = true;
            // When the window is closed any other way, the result is an empty list rather than
            // null.
            return window.ShowDialog() == true ? list.SelectedItems.Cast<T>().ToList() : new List<T>();
        }

        // One tab a registered settings page; the page of the given type is selected.
        public void RaiseSettings(Type selectedView)
        {
            var tabs = new TabControl { MinHeight = 200 };
            // Each registered view becomes one tab headed with its type name. Only a view whose
            // exact type equals selectedView starts selected; a subclass does not match.
            foreach (var page in _registry.GetContents(LayoutService.SettingsRegionName))
                tabs.Items.Add(new TabItem { Header = page.GetType().Name, Content = page, IsSelected = page.GetType() == selectedView });
            // These parameters carry no owner, so the main window owns the dialog.
            CreateWindow(new DialogRaiseParameters("Settings"), tabs).ShowDialog();
        }

        // The window closes when the work ends, the reporter closes or the user cancels; closing
        // it cancels the work, and a cancelled work returns null.
        public async Task<ProgressTaskParameters> RaiseProgressAsync(DialogRaiseParameters parameters, ProgressReporter reporter,
            Func<IProgressReporter, ProgressTaskParameters, CancellationToken, Task<ProgressTaskParameters>> work, CancellationTokenSource cancellation)
        {
            var status = new TextBlock();
            // The bindings name reporter properties as paths; they resolve once DataContext is set
            // below.
            status.SetBinding(TextBlock.TextProperty, nameof(reporter.StatusMessage));
            // Minimum and Maximum are copied once, since the reporter fixes them at construction.
            var bar = new ProgressBar { Height = 18, Minimum = reporter.Minimum, Maximum = reporter.Maximum };
            bar.SetBinding(RangeBase.ValueProperty, nameof(reporter.Percentage));
            bar.SetBinding(ProgressBar.IsIndeterminateProperty, nameof(reporter.IsIndeterminate));
            var percentage = new TextBlock();
            // A value of 42.6 shows as "43%".
            percentage.SetBinding(TextBlock.TextProperty, new Binding(nameof(reporter.Percentage)) { StringFormat = "{0:0}%" });
            var cancel = new Button { Content = "Cancel", IsEnabled = reporter.IsCancelable };
            var window = CreateWindow(parameters, new TextBlock { Text = parameters.Message }, status, bar, percentage, cancel);
            window.DataContext = reporter;

            // The work starts before the window is shown; an async delegate runs on this thread up
            // to its first await.
            var task = work(reporter, new ProgressTaskParameters(), cancellation.Token);
            // Several triggers can call Close; the IsVisible check keeps a closed window from
            // being closed twice.
            void Close() { if (window.IsVisible) window.Close(); }
            // Closing before the work ends, by any route, cancels the token.
            window.Closed += (s, e) => { if (!task.IsCompleted) cancellation.Cancel(); };
            cancel.Click += (s, e) => Close();
            // The reporter may change on a worker thread, so the close is moved to the window's
            // dispatcher; every change notice checks IsClosed.
            reporter.PropertyChanged += (s, e) => { if (reporter.IsClosed) window.Dispatcher.InvokeAsync(Close); };
            // The continuation is posted to the UI context. Even work that finished before
            // ShowDialog closes the window once the dialog's message loop runs it.
            _ = task.ContinueWith(t => Close(), TaskScheduler.FromCurrentSynchronizationContext());
            // Blocks in a nested message loop until the window closes; only then is the task
            // awaited.
            window.ShowDialog();
            try
            {
                // A failure other than cancellation is rethrown to the caller.
                return await task;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        private static string RaiseFileDialog(FileDialog dialog, string title, string extension)
        {
            dialog.Title = title;
            dialog.DefaultExt = extension;
            // An extension of "csv" gives the filter "csv files (*.csv)|*.csv".
            dialog.Filter = $"{extension} files (*.{extension})|*.{extension}";
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        private static Window Owner(DialogRaiseParameters parameters) => parameters.Owner ?? Application.Current.MainWindow;

        private static Window CreateWindow(DialogRaiseParameters parameters, params UIElement[] content)
        {
            var panel = new StackPanel { Margin = new Thickness(10), MinWidth = 320 };
            foreach (var element in content) panel.Children.Add(element);
            // CenterOwner places the dialog over Owner, and SizeToContent fits the window to the
            // stacked controls.
            return new Window
            {
                Title = parameters.Title, Content = panel, Owner = Owner(parameters),
                SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
        }
    }
}
