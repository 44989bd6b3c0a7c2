/*
 * Starts the Prism application. The constructor runs app startup and loads device services from
 * devices.json in the app data folder. Prism then calls the overrides to register shared services,
 * build the main window from the container and map the AvalonDock DockingManager to a region
 * adapter. On exit the Serilog logger is flushed after the base shutdown.
 */
using System.IO;
using System.Windows;
using Prism.Ioc;
using Prism.Regions;
using Prism.Unity;
using IDEA.Hardware.Services;
using IDEA.Settings;
using IDEA.UI.Docking;
using IDEA.UI.Wpf.Services;
using IDEA.UI.PrismTestApp.Views;
using IDEA.UI.Wpf.AppStartup;
using Unity;

namespace IDEA.UI.PrismTestApp
{
    public partial class App : PrismApplication
    {
        public App() : base()
        {
            // This runs in the constructor, before Prism's startup sequence calls RegisterTypes
            // and CreateShell.
            AppStartup.Create();
            DeviceServiceManager.Instance.LoadServices(Path.Combine(AppDataPath.GetAppDataDir(), "devices.json"));


        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // Serilog's CloseAndFlush writes out buffered events and then replaces the static
            // logger with a silent one, so anything logged after this line is dropped.
            Serilog.Log.CloseAndFlush();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // One instance each, so MainWindow and the view models share the same services.
            containerRegistry.RegisterSingleton<LayoutService>();
            containerRegistry.RegisterSingleton<ThemeService>();
            containerRegistry.RegisterSingleton<StatusService>();
            containerRegistry.RegisterSingleton<DialogServiceWrapper>();
        }

        protected override Window CreateShell()
        {
            // Resolving through the container lets Unity inject MainWindow's constructor
            // arguments, including the singleton LayoutService.
            return this.Container.Resolve<MainWindow>();
        }

        protected override void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            base.ConfigureRegionAdapterMappings(regionAdapterMappings);
            // Without this mapping Prism has no adapter for a DockingManager, and a region
            // declared on it could not be created. The adapter is resolved from the container so
            // that its own dependencies are injected.
            regionAdapterMappings.RegisterMapping(typeof(AvalonDock.DockingManager), Container.Resolve<DockingManagerRegionAdapter>());
        }
    }
}
