/*
 * Prepares the per-user data folder at startup. It creates the folder and, on first run, seeds
 * devices.json from the copy beside the executable. It then sends Serilog output to the logger
 * pane and to log.txt in that folder. The folder path and the theme settings page live here too.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using IDEA.Settings;
using IDEA.UI.Wpf.Services;
using IDEA.UI.Wpf.Themes;
using IDEA.UI.Wpf.Views;
using Serilog;

namespace IDEA.UI.Wpf.AppStartup
{
    public static class AppStartup
    {
        public static void Create()
        {
            var dir = AppDataPath.GetAppDataDir();
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(dir);
            var devices = Path.Combine(dir, "devices.json");
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.json");
            // An existing user copy is never overwritten.
            if (!File.Exists(devices) && File.Exists(shipped)) File.Copy(shipped, devices);
            // Verbose lets events of every level through; Create must run before logging for the
            // pane and the file to receive anything.
            Log.Logger = new LoggerConfiguration().MinimumLevel.Verbose()
                .WriteTo.Sink(LoggerPaneSink.Instance)
                .WriteTo.File(Path.Combine(dir, "log.txt"))
                .CreateLogger();
        }
    }
}

namespace IDEA.Settings
{
    public static class AppDataPath
    {
        public static string GetAppDataDir() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IDEA");
    }

    // The framework's default settings page: the theme choice.
    public class ThemeSettings : UserControl
    {
        public ThemeSettings(ThemeService themeService)
        {
            // SelectedItem is set before SelectionChanged is hooked, so showing the current theme
            // does not reapply it.
            var themes = new ComboBox { ItemsSource = themeService.Themes, DisplayMemberPath = nameof(ThemeDefinition.ThemeName), SelectedItem = themeService.CurrentTheme, Margin = new Thickness(8) };
            // Applies the theme by name, and SetTheme looks it up again in the same list.
            themes.SelectionChanged += (s, e) => themeService.SetTheme(((ThemeDefinition)themes.SelectedItem).ThemeName);
            Content = themes;
        }
    }
}
