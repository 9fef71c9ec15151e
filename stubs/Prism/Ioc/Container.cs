// Stand-in for Prism's container abstraction (Prism.Ioc): what modules register and what the
// dialog service and region manager resolve.
using System;
using Prism.Mvvm;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        /// <summary>
        /// The type registered under the name, created with its dependencies.
        /// </summary>
        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to, string name);
    }

    public static class IContainerRegistryExtensions
    {
        /// <summary>
        /// Registers the view under its type name (or the name given) for the dialog service, with
        /// the view model it gets as DataContext.
        /// </summary>
        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
        {
            containerRegistry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
        }

        /// <summary>
        /// Registers the view under its type name (or the name given) for region navigation.
        /// </summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null)
        {
            containerRegistry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);
        }
    }
}
