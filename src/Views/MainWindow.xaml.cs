/*
 * Main window code-behind that wires the docking layout at construction. It hands the XAML
 * DockingManager to the layout service and registers the Script document type. It then registers
 * the panes shown in the default docking region and the settings views, and tells the layout
 * service to ignore documents at startup. Once loaded, the title thumb makes the window draggable.
 * On closing, the window publishes an app-wide closing event, and a button click brings the logger
 * pane forward.
 */
using System.ComponentModel;
using System.Windows;
using Prism.Events;
using Prism.Regions;
using IDEA.Hardware.UI.Extensions;
using IDEA.Hardware.UI.Views;
using IDEA.UI.Events;
using IDEA.UI.Wpf.Behaviors;
using IDEA.UI.Wpf.Services;
using IDEA.UI.Wpf.Views;

namespace IDEA.UI.PrismTestApp.Views
{
    /// <summary>
    /// Interacción lógica para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemeableRestorableWindow
    {
        readonly IRegionManager _regionManager;
        private readonly LayoutService _layoutService;

        public MainWindow(IRegionManager regionManager, LayoutService layoutService)
        {
            // This must run first, because dockManager and titleThumb are fields created from the
            // XAML and stay null until it returns.
            InitializeComponent();
            layoutService.SetDockingManager(dockManager);

            layoutService.AddNavigatableContentId("Script", "ScriptDocument", typeof(ScriptDocument));

            // With RegisterViewWithRegion, views are created when the region itself is created.
            // That region is hosted by the DockingManager adapter that App maps.
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(MyPane));

            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(LoggerPane));
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(StatisticsPane));
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(Hardware.UI.Views.PowerMonitorPane));
            regionManager.RegisterViewWithRegion(LayoutService.DefaultDockingRegionName, typeof(DeviceConnectionPane));

            LayoutService.RegisterDefaultSettings(regionManager);
            regionManager.RegisterSettingDeviceView();

            _regionManager = regionManager;
            _layoutService = layoutService;

            _layoutService.IgnoreDocumentsAtStartup();
        }

        private void MainWindowOnLoaded(object sender, RoutedEventArgs e)
        {
            SetMoveableFromAnywhereThumb(titleThumb);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Subscribers to the published event receive the same CancelEventArgs the window
            // checks after this override returns.
            base.OnClosing(e);

            AppClosingEvent.Instance.Publish(e);
            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _layoutService.ActivatePane(typeof(LoggerPane));
        }
    }
}
