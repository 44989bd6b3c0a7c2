// Stand-in for Prism's Unity application (Prism is not served here); the container is Unity's.
using System;
using System.Windows;
using Prism.Ioc;
using Prism.Regions;
using Unity;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        T Resolve<T>();
    }

    public interface IContainerRegistry
    {
        void RegisterSingleton<T>();
    }

    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; internal set; }
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = new UnityContainerExtension();
            Container = ContainerLocator.Container = container;
            var regionManager = new RegionManager();
            container.Instance.RegisterInstance<IContainerProvider>(container)
                .RegisterInstance<IRegionManager>(regionManager)
                .RegisterInstance<IRegionViewRegistry>(regionManager)
                .RegisterInstance(new RegionAdapterMappings());
            RegisterTypes(container);
            ConfigureRegionAdapterMappings(Container.Resolve<RegionAdapterMappings>());
            MainWindow = CreateShell();
            MainWindow.Show();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract Window CreateShell();

        /// <summary>
        /// Empty here. Prism's base registers its default adapters for ContentControl, ItemsControl
        /// and Selector, so in this stub only types that an override maps can host a region.
        /// </summary>
        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings) { }
    }

    internal class UnityContainerExtension : IContainerProvider, IContainerRegistry
    {
        public IUnityContainer Instance { get; } = new UnityContainer();

        public object Resolve(Type type) => Instance.Resolve(type);

        public T Resolve<T>() => Instance.Resolve<T>();

        public void RegisterSingleton<T>() => Instance.RegisterSingleton<T>();
    }
}
