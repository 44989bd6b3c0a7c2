/*
 * Runs the app's startup once, through the static constructor, and then tests it. One test loads
 * devices from the app data folder: the shipped file gives two named devices, and a missing file
 * empties the list. The other test checks that two commands of the pane view model write to the
 * shared logger pane sink.
 */
using System.IO;
using System.Linq;
using IDEA.Hardware.Services;
using IDEA.Settings;
using IDEA.UI.PrismTestApp.ViewModels;
using IDEA.UI.Wpf.AppStartup;
using IDEA.UI.Wpf.Services;
using IDEA.UI.Wpf.Views;
using Xunit;

namespace IDEA.UI.PrismTestApp.Tests
{
    // As App() does it: AppStartup.Create() first, then the devices from the app data folder.
    public class StartupTests
    {
        static StartupTests() => AppStartup.Create();

        [Fact]
        public void ShippedDevicesAreLoadedAndAMissingFileGivesNone()
        {
            DeviceServiceManager.Instance.LoadServices(Path.Combine(AppDataPath.GetAppDataDir(), "devices.json"));
            Assert.Equal(new[] { "Spectrometer", "Power monitor" }, DeviceServiceManager.Instance.Devices.Select(d => d.Name));

            // Both loads go to the same singleton, so this second load must replace the earlier
            // list rather than add to it, or the emptiness check fails.
            DeviceServiceManager.Instance.LoadServices(Path.Combine(AppDataPath.GetAppDataDir(), "missing.json"));
            Assert.Empty(DeviceServiceManager.Instance.Devices);
        }

        [Fact]
        public void LogAndNumChangedReachTheLoggerPane()
        {
            var events = LoggerPaneSink.Instance.Events;
            var viewModel = new MyPaneViewModel(null, null, null, null, null, new StatusService());
            // The sink is shared with every other test, so counts are taken before and after and
            // compared as differences. ToList copies the events before each count.
            int Count(string text) => events.ToList().Count(e => e.Contains(text));
            int steps = Count("Parallel.For"), debugs = Count("[Debug] :V");

            viewModel.LogCommand.Execute(null);
            viewModel.NumChangedCommand.Execute(null);

            Assert.Equal(54, Count("Parallel.For") - steps);
            Assert.Equal(1, Count("[Debug] :V") - debugs);
        }
    }
}
