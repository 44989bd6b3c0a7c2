/*
 * Loads a process-wide list of named devices from a JSON file and shows it in WPF panes. It also
 * adds a Prism extension that registers SpectrumSettings as a page of the settings region.
 * DialogServiceWrapper.RaiseSettings later shows that region's pages as tabs.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using IDEA.Hardware.Services;
using IDEA.Hardware.UI.Views;
using IDEA.UI.Wpf.Services;
using Newtonsoft.Json;
using Prism.Regions;
using Serilog;

namespace IDEA.Hardware.Services
{
    public class Device
    {
        public string Name { get; set; }
    }

    public class DeviceServiceManager
    {
        /// <summary>
        /// One shared instance, created on first use of the type; the panes read Devices from it.
        /// </summary>
        public static DeviceServiceManager Instance { get; } = new DeviceServiceManager();

        public List<Device> Devices { get; private set; } = new List<Device>();

        // The file holds a JSON array of named devices; a missing file gives none.
        public void LoadServices(string path)
        {
            if (File.Exists(path))
            {
                Devices = JsonConvert.DeserializeObject<List<Device>>(File.ReadAllText(path));
                return;
            }
            Devices = new List<Device>();
            Log.Warning("No device list at {Path}", path);
        }
    }
}

namespace IDEA.Hardware.UI.Views
{
    public class DeviceConnectionPane : UserControl
    {
        /// <summary>
        /// The ListBox binds the list object that exists when the pane is built. LoadServices
        /// replaces Devices with a new list, and a plain List raises no change notices. Devices
        /// must therefore be loaded before this pane is created, or the pane keeps showing the
        /// earlier list.
        /// </summary>
        public DeviceConnectionPane() =>
            Content = new ListBox { ItemsSource = DeviceServiceManager.Instance.Devices, DisplayMemberPath = nameof(Device.Name) };
    }

    public class PowerMonitorPane : UserControl
    {
        public PowerMonitorPane() => Content = nameof(PowerMonitorPane);
    }

    public class SpectrumSettings : UserControl
    {
        public SpectrumSettings() => Content = nameof(SpectrumSettings);
    }
}

namespace IDEA.Hardware.UI.Extensions
{
    public static class RegionManagerExtensions
    {
        /// <summary>
        /// RaiseSettings shows this page as a tab headed with its type name, SpectrumSettings.
        /// </summary>
        public static void RegisterSettingDeviceView(this IRegionManager regionManager) =>
            regionManager.RegisterViewWithRegion(LayoutService.SettingsRegionName, typeof(SpectrumSettings));
    }
}
