/*
 * View model for the main window. It passes the theme, layout and status services to its base
 * class and keeps the layout service exposed for binding. It also holds a window title that raises
 * change notification when it is set.
 */
using System.Collections.Generic;
using System.Linq;
using IDEA.UI.Wpf.Services;
using IDEA.UI.Wpf.ViewModels.Base;
using IDEA.UI.Wpf.Themes;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class MainWindowViewModel : EditorMainWindowViewModelBase
    {
        private string _title = "iDEA Prism Theme Test";

        #region Property: LayoutService
        /// <summary>
        /// With App's singleton registration, this is the same instance that MyPaneViewModel and
        /// MainWindow receive.
        /// </summary>
        public LayoutService LayoutService { get; }
        #endregion

        #region Bindable Property: Title
        public string Title
        {
            get => _title;
            // SetProperty raises PropertyChanged only when the new title differs from the stored
            // one.
            set => SetProperty(ref _title, value);
        }
        #endregion

        public MainWindowViewModel(ThemeService themeService, LayoutService layoutService, StatusService statusBarService)
        : base(themeService, layoutService, statusBarService)
        {
            LayoutService = layoutService;
            _ = new List<ThemeDefinition>(themeService.Themes.GetThemeInfos())
                .FirstOrDefault(x => x.ThemeName.Equals(themeService.CurrentTheme.ThemeName));

            this.StatusService = statusBarService;
        }
    }
}
