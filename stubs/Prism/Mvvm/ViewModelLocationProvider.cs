// Stand-in for Prism's ViewModelLocationProvider (Prism.Mvvm): the view model type registered for a view type.
using System;
using System.Collections.Concurrent;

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
        /// The view model type registered for the view type, or null.
        /// </summary>
        public static Type GetViewModelType(Type viewType)
        {
            return _typeRegistrations.TryGetValue(viewType.ToString(), out Type viewModelType) ? viewModelType : null;
        }
    }
}
