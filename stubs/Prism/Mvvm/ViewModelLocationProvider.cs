// Stand-in for Prism's ViewModelLocationProvider (Prism.Mvvm): the view model type registered for a
// view type, else the one named after it, and the factory that builds it.
using System;
using System.Collections.Concurrent;
using CommonServiceLocator;

namespace Prism.Mvvm
{
    public static class ViewModelLocationProvider
    {
        private static readonly ConcurrentDictionary<string, Type> _typeRegistrations = new ConcurrentDictionary<string, Type>();

        public static void Register(string viewTypeName, Type viewModelType)
        {
            _typeRegistrations[viewTypeName] = viewModelType;
        }

        /// <summary>
        /// The view model type registered for the view type; else the type of the view's assembly
        /// named after it (A.Views.LoginModal gives A.ViewModels.LoginModalViewModel, A.Views.TabView
        /// gives A.ViewModels.TabViewModel); else null.
        /// </summary>
        public static Type GetViewModelType(Type viewType)
        {
            if (_typeRegistrations.TryGetValue(viewType.ToString(), out Type viewModelType))
            {
                return viewModelType;
            }
            string name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            return viewType.Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
        }

        /// <summary>
        /// Built by the container behind the service locator, which injects the constructor's
        /// services; before a locator is set, through a parameterless constructor.
        /// </summary>
        public static object CreateViewModel(Type viewModelType)
        {
            return ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current.GetInstance(viewModelType) : Activator.CreateInstance(viewModelType);
        }
    }
}
