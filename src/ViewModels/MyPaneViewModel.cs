/*
 * View model behind MyPane, a test panel whose commands exercise the shared services. They switch
 * themes, save and load the docking layout through file dialogs, open new documents and show
 * alert, unsaved-changes, selection, settings and progress dialogs. Another command writes log
 * events at every Serilog level. The constructor stores the injected services, seeds the bound
 * test values and creates one DelegateCommand per action, so commands work as soon as the view
 * binds. Work that awaits runs in async void handlers. The progress dialog drives RunProgressTask
 * with a reporter and a cancellation source.
 */
using AvalonDock;
using AvalonDock.Layout;
using AvalonDock.Layout.Serialization;
using IDEA.CommonModels.Editor;
using IDEA.CommonModels.Interfaces.Progress;
using IDEA.MVVM;
using IDEA.UI.Docking.ViewModel;
using IDEA.UI.Wpf.Services;
using IDEA.UI.Wpf.Themes;
using Prism.Commands;
using Prism.Services.Dialogs;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IDEA.UI.Wpf.Views;

namespace IDEA.UI.PrismTestApp.ViewModels;

public class MyPaneViewModel : PaneViewModelBase
{
    #region Fields
    private readonly DialogService _dialogService;
    private readonly DialogServiceWrapper _dialogServiceWrapper;
    private readonly LayoutService _documentLayoutService;
    /// <summary>
    /// Next document id passed to InjectViewById. It starts at 1 and grows by one for each new
    /// document.
    /// </summary>
    private int _counter = 1;
    private int _testValue = 0;
    private int _testValue2 = 0;
    private string _bugHex;
    private ObservableCollection<EditorHexItem> _hexBugItems;
    #endregion

    #region Commands
    public DelegateCommand NewDocCommand { get; set; }

    public DelegateCommand OpenDialogCommand { get; set; }

    public DelegateCommand SetDarkThemeCommand { get; set; }

    public DelegateCommand SetLightThemeCommand { get; set; }

    public DelegateCommand SetBlueThemeCommand { get; set; }

    public DelegateCommand LoginCommand { get; set; }

    public DelegateCommand RaiseProgressCommand { get; set; }

    public DelegateCommand LogCommand { get; set; }

    public DelegateCommand RaiseUnsavedCommand { get; set; }

    public DelegateCommand RaiseNameDialogCommand { get; set; }

    public DelegateCommand NumChangedCommand { get; set; }

    public DelegateCommand SaveLayoutCommand { get; set; }

    public DelegateCommand LoadLayoutCommand { get; set; }

    #endregion

    #region Bindable Properties
    public int TestValue
    {
        get => _testValue;
        set => SetProperty(ref _testValue, value);
    }

    public int TestValue2
    {
        get => _testValue2;
        set => SetProperty(ref _testValue2, value);
    }
    public string BugHex
    {
        get => _bugHex;
        set => SetProperty(ref _bugHex, value);
    }
    public ObservableCollection<EditorHexItem> HexBugItems
    {
        get => _hexBugItems;
        set => SetProperty(ref _hexBugItems, value);
    }

    public int Delay { get; set; }

    public LayoutService LayoutService { get; }
    #endregion

    /// <summary>
    /// layoutService and documentLayoutService are both resolved as the LayoutService singleton
    /// registered in App, so they refer to the same instance.
    /// </summary>
    public MyPaneViewModel(LayoutService layoutService, ThemeService themeService, LayoutService documentLayoutService,
        DialogService dialogService, DialogServiceWrapper dialogServiceWrapper, StatusService statusBarService) : base("MyPane", "MyPaneViewModel")
    {
        _dialogService = dialogService;
        _dialogServiceWrapper = dialogServiceWrapper;
        LayoutService = layoutService;
        _documentLayoutService = documentLayoutService;
        Delay = 500;
        TestValue = 4;
        TestValue2 = 21;
        // BugHex starts as "4", the ToString of the TestValue assigned just above, so TestValue
        // must be set first.
        BugHex = TestValue.ToString();

        LoginCommand = new DelegateCommand(LogIn);
        NewDocCommand = new DelegateCommand(NewDocument);
        OpenDialogCommand = new DelegateCommand(OpenDialog);
        RaiseProgressCommand = new DelegateCommand(RaiseProgress);
        // Each theme command captures themeService in its lambda, which is why the service needs
        // no field.
        SetDarkThemeCommand = new DelegateCommand(() => themeService.SetTheme(ThemeService.DarkThemeName));
        SetLightThemeCommand = new DelegateCommand(() => themeService.SetTheme(ThemeService.LightThemeName));
        SetBlueThemeCommand = new DelegateCommand(() => themeService.SetTheme(ThemeService.BlueThemeName));
        RaiseUnsavedCommand = new DelegateCommand(RaiseUnsaved);
        RaiseNameDialogCommand = new DelegateCommand(RaiseNameDialog);
        NumChangedCommand = new DelegateCommand(TestValueChanged);
        LogCommand = new DelegateCommand(LogTest);
        SaveLayoutCommand = new DelegateCommand(SaveLayout);
        LoadLayoutCommand = new DelegateCommand(LoadLayout);

        statusBarService.SetStatus(":V");
    }

    private async void LoadLayout()
    {
        // The file dialog comes from a static method on DialogServiceWrapper, not from the
        // injected instance. A null or empty path ends the method without changing the layout.
        string filepath = DialogServiceWrapper.RaiseOpenFileDialog("open file", "layout");
        if (string.IsNullOrEmpty(filepath))
        {
            return;
        }

        // Because the method is async void, the command returns at this await. An exception from
        // LoadLayoutAsync is raised on the captured context rather than returned to the caller.
        await this.LayoutService.LoadLayoutAsync(filepath);
    }

    private async void SaveLayout()
    {
        // This follows the same static-dialog pattern as LoadLayout. A null or empty path leaves
        // the current layout unsaved.
        string filepath = DialogServiceWrapper.RaiseSaveFileDialog("Save :V", "layout", "MyLayout");
        if (string.IsNullOrEmpty(filepath))
        {
            return;
        }

        await this.LayoutService.SaveLayoutAsync(filepath);
    }

    private void TestValueChanged()
    {
        Log.Debug(":V");
    }

    private void RaiseNameDialog()
    {
        // Every document in the docking region is closed before the alert is shown.
        _documentLayoutService.CloseAllDocuments(LayoutService.DefaultDockingRegionName);
        _dialogServiceWrapper.AlertUser(new DialogRaiseParameters("New Script","ñaksljdhflñaksjdhf", null,true));
    }

    private void RaiseUnsaved()
    {
        _dialogServiceWrapper.RaiseUnsavedChanges(
            new DialogRaiseParameters("Unsaved changes", "The quick brown fox jumped Script"));
    }

    private void LogTest()
    {
        var items = new List<string>();

        items.Add(":V1");
        items.Add(":V2");
        items.Add(":V3");
        items.Add(":V4");
        items.Add(":V5");

        // Parallel.For's upper bound is exclusive, so steps 1 through 9 run, named Step 001 to
        // Step 009 by the 000 format. Each step writes one event at each of six levels. Iterations
        // run concurrently, so the order of events across steps is not fixed.
        Parallel.For(1, 10, stepNumber =>
        {
            string stepName = $"Step {stepNumber:000}";

            Log.Verbose("Hello from Parallel.For({StepName})", stepName);
            Log.Debug("Hello from Parallel.For({StepName}", stepName);
            Log.Information("Hello from Parallel.For({StepName}) Information", stepName);
            Log.Warning("Hello from Parallel.For({StepName}) Warning", stepName);
            Log.Error("Hello from Parallel.For({StepName}) Error", stepName);
            Log.Fatal("Hello from Parallel.For({StepName}) Fatal", stepName);
        });

    }

    private async void RaiseProgress()
    {
        // The reporter is set to determinate at 0% with a LOADING message before the dialog opens.
        ProgressReporter reporter = new ProgressReporter(true, 0, 100, false, "...");
        reporter.IsIndeterminate = false;
        reporter.Percentage = 0;


        reporter.StatusMessage = "LOADING";
        using CancellationTokenSource  cts = new CancellationTokenSource();
        await _dialogServiceWrapper.RaiseProgressAsync(new DialogRaiseParameters("PLS WAIT", ""), reporter, RunProgressTask, cts);
    }

    /// <summary>
    /// Reports progress in two determinate phases with an indeterminate one between them. Each loop
    /// runs i from 0 to 100 inclusive, giving 101 reports. The first phase lasts at least about 101
    /// × 50 ms ≈ 5 s, the second about 101 × 10 ms ≈ 1 s, plus the 2 s and 100 ms waits.
    /// </summary>
    private async Task<ProgressTaskParameters> RunProgressTask(IProgressReporter reporter, ProgressTaskParameters taskParameters,
        CancellationToken token)
    {
        for (int i = 0; i <= 100; i++)
        {
            reporter.Determinate($"Updating method: {i}/100", i);
            // If the token is cancelled during a wait, Task.Delay throws a cancellation exception
            // and the method ends there. The check below handles a cancellation seen after a wait
            // has finished: it closes the reporter and leaves the loop.
            await Task.Delay(50, token);
            if (token.IsCancellationRequested)
            {
                reporter.Close();
                break;
            }
        }

        reporter.Indeterminate("Preparing data");
        await Task.Delay(2000, token);

        for (int i = 0; i <= 100; i++)
        {
            reporter.Determinate($"Updating parameters in step index -> {i}/100", i);
            await Task.Delay(10, token);
            if (token.IsCancellationRequested)
            {
                reporter.Close();
                break;
            }
        }

        await Task.Delay(100, token);
        return new ProgressTaskParameters();
    }

    private void LogIn()
    {
        var collection = new List<ObjectWrapperModel>();
        collection.Add(new ObjectWrapperModel("Item 1", 1));
        collection.Add(new ObjectWrapperModel("Item 2", 2));
        collection.Add(new ObjectWrapperModel("Item 3", 3));
        collection.Add(new ObjectWrapperModel("Item 4", 4));
        List<string> strings = new List<string>(){"Item 1","Item 2","Item 3","Item 4","Item 5"};

        // Five strings are offered for selection, and any value the call returns is discarded.
        _dialogServiceWrapper.RaiseEnumerableSelection(new DialogRaiseParameters(":V"), strings, false);

    }

    private void OpenDialog()
    {
        // Two settings dialogs are raised in turn, first with no view type and then with the
        // spectrum settings view type.
        _dialogServiceWrapper.RaiseSettings(null);

        _dialogServiceWrapper.RaiseSettings(typeof(Hardware.UI.Views.SpectrumSettings));
    }

    private async void NewDocument()
    {
        // The id is read from _counter before the increment, so the first document gets id 1, the
        // next 2, and so on.
        _documentLayoutService.InjectViewById(_counter, KnownViewTypes.DOCUMENT, "", null, "");
        _counter++;
    }

    /// <summary>
    /// Empty override, so closing this pane does no cleanup.
    /// </summary>
    public override void OnClosing()
    {
    }
}
