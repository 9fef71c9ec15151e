// Stand-in for Prism's ViewModelLocator (Prism.Mvvm): the attached AutoWireViewModel property that
// gives a view the view model ViewModelLocationProvider finds for it, and the XAML namespace of it.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Set to true, the view's DataContext becomes a new view model of the type found for the
        /// view's type; a view with no such type keeps its DataContext.
        /// </summary>
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, OnAutoWireViewModelChanged));

        public static bool? GetAutoWireViewModel(DependencyObject view)
        {
            return (bool?)view.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(DependencyObject view, bool? value)
        {
            view.SetValue(AutoWireViewModelProperty, value);
        }

        private static void OnAutoWireViewModelChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            if ((bool?)e.NewValue == true && view is FrameworkElement element)
            {
                Type viewModelType = ViewModelLocationProvider.GetViewModelType(view.GetType());
                if (viewModelType != null)
                {
                    element.DataContext = ViewModelLocationProvider.CreateViewModel(viewModelType);
                }
            }
        }
    }
}
