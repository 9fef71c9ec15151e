// Stand-in for Prism's DryIoc bootstrapper (Prism.DryIoc) and the module catalog it loads
// (Prism.Modularity): builds the container, registers the Prism services, sets the service locator,
// initializes the catalog's modules, then creates and shows the shell.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using DryIoc;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
        /// <summary>
        /// The module types, in the order they were added.
        /// </summary>
        IEnumerable<Type> Modules { get; }

        IModuleCatalog AddModule(Type moduleType);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<Type> _modules = new List<Type>();

        public IEnumerable<Type> Modules => _modules.ToArray();

        /// <summary>
        /// A type added twice is kept once.
        /// </summary>
        public IModuleCatalog AddModule(Type moduleType)
        {
            if (!typeof(IModule).IsAssignableFrom(moduleType))
            {
                throw new ArgumentException($"{moduleType} does not implement {nameof(IModule)}.", nameof(moduleType));
            }
            if (!_modules.Contains(moduleType))
            {
                _modules.Add(moduleType);
            }
            return this;
        }
    }
}

namespace Prism.DryIoc
{
    /// <summary>
    /// The Prism container interfaces over a DryIoc container; names become service keys.
    /// </summary>
    public class DryIocContainerExtension : IContainerProvider, IContainerRegistry
    {
        private readonly IContainer _container;

        public DryIocContainerExtension(IContainer container)
        {
            _container = container;
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public object Resolve(Type type, string name)
        {
            return _container.Resolve(type, name);
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            _container.Register(from, to, name);
            return this;
        }
    }

    /// <summary>
    /// What ServiceLocator.Current hands out once the bootstrapper has run.
    /// </summary>
    public class DryIocServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IContainer _container;

        public DryIocServiceLocatorAdapter(IContainer container)
        {
            _container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return _container.Resolve(serviceType, key);
        }

        /// <summary>
        /// The container keeps one unnamed registration per service, so this is it or nothing.
        /// </summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return _container.IsRegistered(serviceType) ? new[] { _container.Resolve(serviceType) } : Array.Empty<object>();
        }
    }

    public abstract class DryIocBootstrapper
    {
        protected IContainer Container { get; private set; }

        protected IModuleCatalog ModuleCatalog { get; private set; }

        /// <summary>
        /// Runs on the UI thread, from the application's startup.
        /// </summary>
        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();

            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            InitializeModules();

            DependencyObject shell = CreateShell();
            if (shell != null)
            {
                // A shell window that closed itself while it was built (it is then no longer among
                // the application's windows) leaves the application without a main window.
                Window window = shell as Window;
                Application.Current.MainWindow = window != null && Application.Current.Windows.OfType<Window>().Contains(window) ? window : null;
                InitializeShell();
            }
        }

        protected virtual IContainer CreateContainer()
        {
            return new Container(Rules.Default.WithAutoConcreteTypeResolution());
        }

        /// <summary>
        /// An empty catalog; a bootstrapper overrides this to add its modules.
        /// </summary>
        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        /// <summary>
        /// Registers the Prism services as single instances; the event aggregator is built here, on
        /// the UI thread, so UI-thread subscriptions are posted there.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            var extension = new DryIocContainerExtension(Container);
            Container.RegisterInstance<IContainerProvider>(extension);
            Container.RegisterInstance<IContainerRegistry>(extension);
            Container.RegisterInstance<IEventAggregator>(new EventAggregator());
            Container.RegisterInstance<IDialogService>(new DialogService(extension));
            Container.RegisterInstance<IRegionManager>(new RegionManager(extension));
        }

        protected virtual void ConfigureServiceLocator()
        {
            var locator = new DryIocServiceLocatorAdapter(Container);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Each module is built by the container, registers its types, then is initialized.
        /// </summary>
        protected virtual void InitializeModules()
        {
            var registry = Container.Resolve<IContainerRegistry>();
            var provider = Container.Resolve<IContainerProvider>();
            foreach (Type moduleType in ModuleCatalog.Modules)
            {
                Container.Register(moduleType, moduleType);
                var module = (IModule)Container.Resolve(moduleType);
                module.RegisterTypes(registry);
                module.OnInitialized(provider);
            }
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }
    }
}
