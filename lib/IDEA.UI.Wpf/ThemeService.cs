/*
 * Defines three colour themes. Applying one replaces application-wide system colour brushes and
 * the default Button style in the application's resources. ThemeSettings lists Themes and calls
 * SetTheme; CurrentTheme records the last theme chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IDEA.UI.Wpf.Themes;

namespace IDEA.UI.Wpf.Themes
{
    public class ThemeDefinition
    {
        public ThemeDefinition(string themeName, string background, string foreground)
        {
            ThemeName = themeName;
            Background = background;
            Foreground = foreground;
        }

        public string ThemeName { get; }

        public string Background { get; }

        public string Foreground { get; }
    }

    public class ThemeCollection : List<ThemeDefinition>
    {
        /// <summary>
        /// Returns the list itself, not a copy.
        /// </summary>
        public IEnumerable<ThemeDefinition> GetThemeInfos() => this;
    }
}

namespace IDEA.UI.Wpf.Services
{
    public class ThemeService
    {
        public const string DarkThemeName = "Dark";
        public const string LightThemeName = "Light";
        public const string BlueThemeName = "Blue";

        // Light is what the system colours show before any theme is set.
        public ThemeService() => CurrentTheme = Themes[1];

        /// <summary>
        /// Property initialisers run before the constructor body, so Themes[1] there is already
        /// Light.
        /// </summary>
        public ThemeCollection Themes { get; } = new ThemeCollection
        {
            new ThemeDefinition(DarkThemeName, "#252526", "#F1F1F1"),
            new ThemeDefinition(LightThemeName, "#FFFFFF", "#000000"),
            new ThemeDefinition(BlueThemeName, "#1C3F66", "#FFFFFF"),
        };

        public ThemeDefinition CurrentTheme { get; private set; }

        // The system colour brushes that the windows take by dynamic resource are swapped, so
        // every open window repaints.
        public void SetTheme(string themeName)
        {
            // An unknown name makes First throw before anything changes.
            CurrentTheme = Themes.First(t => t.ThemeName == themeName);
            // A "#RRGGBB" string converts to a solid brush.
            var background = new BrushConverter().ConvertFromString(CurrentTheme.Background);
            var foreground = new BrushConverter().ConvertFromString(CurrentTheme.Foreground);
            var resources = Application.Current.Resources;
            // One brush object serves both keys of each pair.
            resources[SystemColors.WindowBrushKey] = resources[SystemColors.ControlBrushKey] = background;
            resources[SystemColors.WindowTextBrushKey] = resources[SystemColors.ControlTextBrushKey] = foreground;
            // A style keyed by type is the implicit style for every Button that has no style of
            // its own; only the background is set.
            resources[typeof(Button)] = new Style(typeof(Button)) { Setters = { new Setter(Control.BackgroundProperty, background) } };
        }
    }
}
