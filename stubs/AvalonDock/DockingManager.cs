// Stand-in for AvalonDock (not served here): anchorable panes in tabs at their side, documents in
// tabs in the middle, and the layout kept in a plain XML file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using AvalonDock.Layout;

namespace AvalonDock
{
    public class DocumentClosingEventArgs : CancelEventArgs
    {
        public DocumentClosingEventArgs(LayoutDocument document) => Document = document;

        public LayoutDocument Document { get; }
    }

    /// <summary>
    /// Unlike AvalonDock's DockingManager, which is a Control with its own layout model, this stub
    /// is a DockPanel holding one TabControl per side plus one for documents.
    /// </summary>
    public class DockingManager : DockPanel
    {
        private readonly Dictionary<AnchorableShowStrategy, TabControl> _sides = new Dictionary<AnchorableShowStrategy, TabControl>();
        private readonly TabControl _documents;

        public DockingManager()
        {
            foreach (AnchorableShowStrategy side in Enum.GetValues(typeof(AnchorableShowStrategy)))
            {
                var tabs = _sides[side] = AddTabs();
                SetDock(tabs, (Dock)side);
                if (side == AnchorableShowStrategy.Left || side == AnchorableShowStrategy.Right) tabs.Width = 260;
                else tabs.Height = 200;
                tabs.SetBinding(VisibilityProperty, new Binding(nameof(TabControl.HasItems)) { Source = tabs, Converter = new BooleanToVisibilityConverter() });
            }
            _documents = AddTabs();
        }

        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;

        public IEnumerable<LayoutContent> Contents => Children.OfType<TabControl>().SelectMany(t => t.Items.OfType<LayoutContent>()).ToList();

        public void Add(LayoutContent content)
        {
            (content is LayoutAnchorable pane ? _sides[pane.Side] : _documents).Items.Add(content);
            content.IsSelected = true;
        }

        public void Remove(LayoutContent content) => (content?.Parent as ItemsControl)?.Items.Remove(content);

        internal void Close(LayoutDocument document)
        {
            var e = new DocumentClosingEventArgs(document);
            DocumentClosing?.Invoke(this, e);
            if (!e.Cancel) Remove(document);
        }

        private TabControl AddTabs()
        {
            var tabs = new TabControl();
            tabs.SetResourceReference(BackgroundProperty, SystemColors.WindowBrushKey);
            Children.Add(tabs);
            return tabs;
        }
    }
}

namespace AvalonDock.Layout
{
    // In the order of System.Windows.Controls.Dock.
    public enum AnchorableShowStrategy { Left, Top, Right, Bottom }

    public abstract class LayoutContent : TabItem
    {
        public string ContentId { get; set; }

        public virtual string Title { get => (string)Header; set => Header = value; }
    }

    public class LayoutAnchorable : LayoutContent
    {
        public AnchorableShowStrategy Side { get; set; }
    }

    public class LayoutDocument : LayoutContent
    {
        private readonly TextBlock _title = new TextBlock();

        public LayoutDocument()
        {
            var close = new Button { Content = "x", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0) };
            close.Click += (s, e) => ((DockingManager)((FrameworkElement)Parent).Parent).Close(this);
            Header = new StackPanel { Orientation = Orientation.Horizontal, Children = { _title, close } };
        }

        public override string Title { get => _title.Text; set => _title.Text = value; }
    }
}

namespace AvalonDock.Layout.Serialization
{
    public class LayoutSerializationCallbackEventArgs : EventArgs
    {
        public LayoutContent Model { get; set; }

        public object Content { get; set; }
    }

    public class XmlLayoutSerializer
    {
        private readonly DockingManager _manager;

        public XmlLayoutSerializer(DockingManager manager) => _manager = manager;

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        /// <summary>
        /// This stub saves only a flat list of contents with id, title and selection. AvalonDock's
        /// XmlLayoutSerializer also saves the panel tree, sizes and floating windows.
        /// </summary>
        public void Serialize(string path) => new XElement("Layout", _manager.Contents.Select(c => new XElement(c.GetType().Name,
            new XAttribute("ContentId", c.ContentId), new XAttribute("Title", c.Title ?? ""), new XAttribute("IsSelected", c.IsSelected)))).Save(path);

        // Each content is offered to the callback (which may open a missing one), then put in the
        // file's order and selection.
        public void Deserialize(string path)
        {
            foreach (var element in XElement.Load(path).Elements())
            {
                var model = element.Name == nameof(LayoutDocument) ? new LayoutDocument() : (LayoutContent)new LayoutAnchorable();
                model.ContentId = (string)element.Attribute("ContentId");
                model.Title = (string)element.Attribute("Title");
                LayoutSerializationCallback?.Invoke(this, new LayoutSerializationCallbackEventArgs { Model = model, Content = Find(model.ContentId)?.Content });
                var content = Find(model.ContentId);
                if (content == null) continue;
                var tabs = (ItemsControl)content.Parent;
                tabs.Items.Remove(content);
                tabs.Items.Add(content);
                if ((bool)element.Attribute("IsSelected")) content.IsSelected = true;
            }
        }

        private LayoutContent Find(string contentId) => _manager.Contents.FirstOrDefault(c => c.ContentId == contentId);
    }
}
