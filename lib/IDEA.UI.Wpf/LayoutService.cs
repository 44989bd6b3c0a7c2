/*
 * Runs the docking layout of the main window. Views added to the Prism region named DockingRegion
 * become panes or documents through DockingManagerRegionAdapter. LayoutService opens documents by
 * keyword, asks a document's view model before closing it, and saves and restores the layout.
 * SetDockingManager must be called before any method that uses the manager. On the manager's
 * Loaded event the last layout is restored, and when AppClosingEvent is published and no document
 * cancels, the layout is saved to last.layout in the app data folder. A document's content id
 * joins a registered ContentId and a numeric id, so a saved layout can reopen it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using AvalonDock;
using AvalonDock.Layout;
using AvalonDock.Layout.Serialization;
using IDEA.Settings;
using IDEA.UI.Docking.Model;
using IDEA.UI.Docking.ViewModel;
using IDEA.UI.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;

namespace IDEA.UI.Wpf.Services
{
    public enum KnownViewTypes { DOCUMENT }

    public class LayoutService
    {
        public const string DefaultDockingRegionName = "DockingRegion";
        public const string SettingsRegionName = "SettingsRegion";

        private readonly IContainerProvider _container;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Registration order matters: an empty keyword, and a repeated keyword or ContentId, all
        /// resolve to the first matching entry.
        /// </summary>
        private readonly List<(string Keyword, string ContentId, Type ViewType)> _contents = new List<(string, string, Type)>();
        private DockingManager _dockingManager;
        /// <summary>
        /// Read when the manager loads, so IgnoreDocumentsAtStartup must be called before that.
        /// </summary>
        private bool _ignoreDocumentsAtStartup;

        public LayoutService(IContainerProvider container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
            // Prism holds this subscription weakly by default, so it lasts only while this service
            // is kept alive elsewhere.
            AppClosingEvent.Instance.Subscribe(OnAppClosing);
        }

        private static string LastLayoutPath => Path.Combine(AppDataPath.GetAppDataDir(), "last.layout");

        private Region DockingRegion => _regionManager.Regions[DefaultDockingRegionName];

        public static void RegisterDefaultSettings(IRegionManager regionManager) =>
            regionManager.RegisterViewWithRegion(SettingsRegionName, typeof(ThemeSettings));

        public void SetDockingManager(DockingManager dockingManager)
        {
            _dockingManager = dockingManager;
            dockingManager.DocumentClosing += (s, e) =>
            {
                // Removing the view from the region makes the adapter take its tab away.
                if (CanClose(e.Document.Content)) DockingRegion.Remove(e.Document.Content);
                else e.Cancel = true;
            };
            dockingManager.Loaded += (s, e) =>
            {
                // When documents are ignored, the saved layout restores only the order and
                // selection of contents that are already open.
                if (File.Exists(LastLayoutPath)) LoadLayout(LastLayoutPath, !_ignoreDocumentsAtStartup);
            };
        }

        public void IgnoreDocumentsAtStartup() => _ignoreDocumentsAtStartup = true;

        public void AddNavigatableContentId(string keyword, string contentId, Type viewType) => _contents.Add((keyword, contentId, viewType));

        /// <summary>
        /// First throws when no open content has exactly this type.
        /// </summary>
        public void ActivatePane(Type paneType) => _dockingManager.Contents.First(c => c.Content.GetType() == paneType).IsSelected = true;

        // An empty keyword takes the content registered first.
        public void InjectViewById(int id, KnownViewTypes viewType, string keyword, object context, string title)
        {
            // With no registered content, or no matching keyword, First throws
            // InvalidOperationException.
            var content = _contents.First(c => string.IsNullOrEmpty(keyword) || c.Keyword == keyword);
            var view = (FrameworkElement)_container.Resolve(content.ViewType);
            // Auto-wiring sets the view's DataContext to its view model right away, so
            // Document(view) below finds it; moving this line after Document would give null.
            ViewModelLocator.SetAutoWireViewModel(view, true);
            var document = Document(view);
            // A ContentId of "Doc" and an id of 7 give "Doc:7". LoadLayout splits on ':', so a
            // ContentId must not contain one.
            document.ContentId = $"{content.ContentId}:{id}";
            if (!string.IsNullOrEmpty(title)) document.Title = title;
            // Title, ContentId and the data are set before Add, because the adapter copies Title
            // and ContentId when the view enters the region.
            document.LoadDocumentData(id, context);
            DockingRegion.Add(view);
        }

        public void CloseAllDocuments(string regionName)
        {
            var region = _regionManager.Regions[regionName];
            // DocumentViews returns a copy, so views can be removed while looping. A document that
            // refuses stays open and the rest still close.
            foreach (var view in DocumentViews(region))
                if (CanClose(view)) region.Remove(view);
        }

        public Task SaveLayoutAsync(string path)
        {
            // Runs synchronously; the returned task is already complete.
            new XmlLayoutSerializer(_dockingManager).Serialize(path);
            return Task.CompletedTask;
        }

        public Task LoadLayoutAsync(string path)
        {
            LoadLayout(path, true);
            return Task.CompletedTask;
        }

        private static DocumentViewModelBase Document(object view) => (view as FrameworkElement)?.DataContext as DocumentViewModelBase;

        private static List<object> DocumentViews(Region region) => region.Views.Where(v => Document(v) != null).ToList();

        private static bool CanClose(object view)
        {
            // Cancel starts false, and a document sets it to refuse closing.
            var e = new CancelEventArgs();
            Document(view).CloseExternal(e);
            return !e.Cancel;
        }

        // Document content ids are "ContentId:id" of the registered content.
        private void LoadLayout(string path, bool withDocuments)
        {
            var serializer = new XmlLayoutSerializer(_dockingManager);
            serializer.LayoutSerializationCallback += (s, e) =>
            {
                // Skipped when documents are not wanted, when the content is already open, or when
                // the entry is not a document.
                if (!withDocuments || e.Content != null || !(e.Model is LayoutDocument)) return;
                var parts = e.Model.ContentId.Split(':');
                // "Doc:7" splits into "Doc" and "7". A non-numeric id, or a ContentId that is no
                // longer registered, throws. Context is null and the title comes from the file.
                InjectViewById(int.Parse(parts[1]), KnownViewTypes.DOCUMENT, _contents.First(c => c.ContentId == parts[0]).Keyword, null, e.Model.Title);
            };
            serializer.Deserialize(path);
        }

        private void OnAppClosing(CancelEventArgs e)
        {
            // All documents share the publisher's CancelEventArgs. The first one that sets Cancel
            // ends the loop, so later documents are not asked and the layout is not saved.
            foreach (var view in DocumentViews(DockingRegion))
            {
                Document(view).CloseExternal(e);
                if (e.Cancel) return;
            }
            SaveLayoutAsync(LastLayoutPath);
            // Documents get OnClosing too, since DocumentViewModelBase derives from
            // PaneViewModelBase.
            foreach (var view in DockingRegion.Views) ((view as FrameworkElement)?.DataContext as PaneViewModelBase)?.OnClosing();
        }
    }

    public class StatusService : BindableBase
    {
        private string _status;

        /// <summary>
        /// SetProperty raises PropertyChanged only when the text actually changes.
        /// </summary>
        public string Status { get => _status; private set => SetProperty(ref _status, value); }

        public void SetStatus(string text) => Status = text;
    }
}

namespace IDEA.UI.Docking
{
    // The region's views become panes at the side their AvalonDockAnchorable attribute names, or
    // documents when their view model is a DocumentViewModelBase.
    public class DockingManagerRegionAdapter : IRegionAdapter
    {
        public Region Initialize(object regionTarget, string regionName)
        {
            var manager = (DockingManager)regionTarget;
            var region = new Region(regionName);
            region.Views.CollectionChanged += (s, e) =>
            {
                // NewItems and OldItems are null for actions that lack them. A view that is not a
                // FrameworkElement fails the cast.
                foreach (FrameworkElement view in e.NewItems ?? new object[0])
                {
                    var viewModel = view.DataContext as PaneViewModelBase;
                    // Because GetCustomAttribute looks through base classes by default, a subclass
                    // of an attributed view keeps its side; with no attribute the side is Right.
                    var side = view.GetType().GetCustomAttribute<AvalonDockAnchorableAttribute>()?.Strategy ?? AnchorableStrategy.Right;
                    var content = viewModel is DocumentViewModelBase ? new LayoutDocument() : (LayoutContent)new LayoutAnchorable { Side = (AnchorableShowStrategy)side };
                    content.Title = viewModel?.Title ?? view.GetType().Name;
                    // Falling back to the type name gives such panes the same id as the layout
                    // file, so a restored layout can find them.
                    content.ContentId = viewModel?.ContentId ?? view.GetType().Name;
                    content.Content = view;
                    manager.Add(content);
                }
                // A Reset carries no OldItems, so no tabs are removed for it.
                foreach (var view in e.OldItems ?? new object[0]) manager.Remove(manager.Contents.FirstOrDefault(c => c.Content == view));
            };
            return region;
        }
    }
}
