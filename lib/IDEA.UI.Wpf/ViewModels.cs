/*
 * Base view models. The main window base hands out the theme and status services and keeps
 * LayoutService for its subclasses. Panes carry a bindable Title and a ContentId, which the
 * docking adapter copies into the layout when a view is added. Documents add the load and close
 * hooks that LayoutService calls.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using IDEA.UI.Docking.ViewModel;
using IDEA.UI.Wpf.Services;
using Prism.Mvvm;

namespace IDEA.UI.Wpf.ViewModels.Base
{
    public abstract class EditorMainWindowViewModelBase : BindableBase
    {
        protected readonly LayoutService _layoutService;

        protected EditorMainWindowViewModelBase(ThemeService themeService, LayoutService layoutService, StatusService statusService)
        {
            ThemeService = themeService;
            _layoutService = layoutService;
            StatusService = statusService;
        }

        public ThemeService ThemeService { get; }

        public StatusService StatusService { get; set; }
    }
}

namespace IDEA.UI.Docking.ViewModel
{
    public abstract class PaneViewModelBase : BindableBase
    {
        private string _title;

        protected PaneViewModelBase(string title, string contentId)
        {
            Title = title;
            ContentId = contentId;
        }

        /// <summary>
        /// The adapter copies Title only when the view is added, so a later change does not retitle
        /// the tab it made.
        /// </summary>
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public string ContentId { get; set; }

        // Called when the main window closes.
        public virtual void OnClosing() { }
    }
}

namespace IDEA.UI.Docking.Model
{
    // In the order of AvalonDock's AnchorableShowStrategy.
    public enum AnchorableStrategy { Left, Top, Right, Bottom }

    /// <summary>
    /// GetCustomAttribute in the adapter searches base classes, so views derived from an attributed
    /// view inherit its side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AvalonDockAnchorableAttribute : Attribute
    {
        public AnchorableStrategy Strategy { get; set; }
    }

    public abstract class DocumentViewModelBase : PaneViewModelBase
    {
        /// <summary>
        /// ContentId starts null, and LayoutService.InjectViewById sets it before the view joins
        /// the region.
        /// </summary>
        protected DocumentViewModelBase(string title) : base(title, null) { }

        public string ContentKeyword { get; set; }

        /// <summary>
        /// protected internal, so LayoutService in this assembly can call it.
        /// </summary>
        protected internal abstract void LoadDocumentData(int id, object context);

        // Setting Cancel keeps the document open.
        public abstract void CloseExternal(CancelEventArgs cancelEventArgs);

        public abstract void SaveChanges();

        public abstract Task SaveChangesAsync();
    }
}
