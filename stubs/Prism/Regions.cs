// Stand-in for Prism's regions (Prism is not served here).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Prism.Ioc;

namespace Prism.Regions
{
    public class Region
    {
        public Region(string name) => Name = name;

        public string Name { get; }

        public ObservableCollection<object> Views { get; } = new ObservableCollection<object>();

        public void Add(object view) => Views.Add(view);

        public void Remove(object view) => Views.Remove(view);
    }

    public interface IRegionAdapter
    {
        Region Initialize(object regionTarget, string regionName);
    }

    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter) => _mappings[controlType] = adapter;

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
                if (_mappings.TryGetValue(type, out var adapter)) return adapter;
            throw new KeyNotFoundException($"No region adapter is mapped for {controlType}.");
        }
    }

    public interface IRegionViewRegistry
    {
        void RegisterViewWithRegion(string regionName, Type viewType);

        IEnumerable<object> GetContents(string regionName);
    }

    public interface IRegionManager : IRegionViewRegistry
    {
        IDictionary<string, Region> Regions { get; }
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        private readonly List<(string Region, Type View)> _registrations = new List<(string, Type)>();

        public static string GetRegionName(DependencyObject target) => (string)target.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject target, string name) => target.SetValue(RegionNameProperty, name);

        public IDictionary<string, Region> Regions { get; } = new Dictionary<string, Region>();

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            _registrations.Add((regionName, viewType));
            if (Regions.TryGetValue(regionName, out var region)) region.Add(ContainerLocator.Container.Resolve(viewType));
        }

        public IEnumerable<object> GetContents(string regionName) =>
            _registrations.Where(r => r.Region == regionName).Select(r => ContainerLocator.Container.Resolve(r.View)).ToList();

        /// <summary>
        /// Prism waits until the control is loaded before it creates the region. This stub creates
        /// it as soon as the name is set, using the single manager in the container.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var container = ContainerLocator.Container;
            var manager = (RegionManager)container.Resolve<IRegionManager>();
            var region = container.Resolve<RegionAdapterMappings>().GetMapping(target.GetType()).Initialize(target, (string)e.NewValue);
            // A second region with the same name replaces the first here. Prism's region
            // collection throws on a duplicate name.
            manager.Regions[region.Name] = region;
            foreach (var view in manager.GetContents(region.Name)) region.Add(view);
        }
    }
}
