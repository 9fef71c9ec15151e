// Stand-in for Prism's region manager (Prism.Regions): named content controls whose content is
// navigated to views registered for navigation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; }

        void RequestNavigate(string source, NavigationParameters navigationParameters);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    /// <summary>
    /// A region hosted by a ContentControl: navigating puts the view registered under the source
    /// name into it, unless the current view says it is the target already.
    /// </summary>
    public class ContentControlRegion : IRegion
    {
        private readonly ContentControl _host;
        private readonly IContainerProvider _containerProvider;

        public ContentControlRegion(string name, ContentControl host, IContainerProvider containerProvider)
        {
            Name = name;
            _host = host;
            _containerProvider = containerProvider;
        }

        public string Name { get; }

        /// <summary>
        /// Prism turns the source into a URI whose query adds navigation parameters, keeps earlier
        /// views in the region, and checks IConfirmNavigationRequest. This stub does none of that:
        /// it compares the plain source only with the type name of the current content, and it
        /// drops the old view when it swaps in the new one.
        /// </summary>
        public void RequestNavigate(string source, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(navigationParameters);
            object current = _host.Content;
            if (current != null && current.GetType().Name == source
                && NavigationAwareParts(current).All(n => n.IsNavigationTarget(context)))
            {
                foreach (INavigationAware aware in NavigationAwareParts(current))
                {
                    aware.OnNavigatedTo(context);
                }
                return;
            }

            object view = _containerProvider.Resolve(typeof(object), source);
            if (current != null)
            {
                foreach (INavigationAware aware in NavigationAwareParts(current))
                {
                    aware.OnNavigatedFrom(context);
                }
            }
            _host.Content = view;
            foreach (INavigationAware aware in NavigationAwareParts(view))
            {
                aware.OnNavigatedTo(context);
            }
        }

        /// <summary>
        /// The view and its DataContext, those of them that are navigation aware.
        /// </summary>
        private static IEnumerable<INavigationAware> NavigationAwareParts(object view)
        {
            if (view is INavigationAware viewAware)
            {
                yield return viewAware;
            }
            if (view is FrameworkElement element && element.DataContext is INavigationAware modelAware && !ReferenceEquals(modelAware, view))
            {
                yield return modelAware;
            }
        }
    }

    public class RegionCollection : IRegionCollection
    {
        private readonly List<IRegion> _regions = new List<IRegion>();

        public IRegion this[string regionName]
        {
            get
            {
                lock (_regions)
                {
                    IRegion region = _regions.FirstOrDefault(r => r.Name == regionName);
                    if (region == null)
                    {
                        throw new KeyNotFoundException($"The region manager does not contain the region '{regionName}'.");
                    }
                    return region;
                }
            }
        }

        public void Add(IRegion region)
        {
            lock (_regions)
            {
                if (_regions.Any(r => r.Name == region.Name))
                {
                    throw new ArgumentException($"Region with the given name is already registered: {region.Name}");
                }
                _regions.Add(region);
            }
        }

        public bool Remove(string regionName)
        {
            lock (_regions)
            {
                return _regions.RemoveAll(r => r.Name == regionName) > 0;
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            lock (_regions)
            {
                return _regions.Any(r => r.Name == regionName);
            }
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            lock (_regions)
            {
                return _regions.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Also owns the attached properties: a ContentControl with both a region name and a region
    /// manager becomes a region of that manager.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionAttachmentChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null, OnRegionAttachmentChanged));

        private readonly IContainerProvider _containerProvider;

        public RegionManager(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        public IRegionCollection Regions { get; } = new RegionCollection();

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        private static void OnRegionAttachmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            string name = GetRegionName(target);
            // Prism finds the manager up the element tree and adapts ContentControl, ItemsControl
            // and Selector hosts. This stub makes a region only when both attached properties are
            // set on the control itself and that control is a ContentControl; any other host is
            // ignored.
            if (GetRegionManager(target) is RegionManager manager && !string.IsNullOrEmpty(name) && target is ContentControl host)
            {
                manager.Regions.Add(new ContentControlRegion(name, host, manager._containerProvider));
            }
        }

        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, source, new NavigationParameters());
        }

        /// <summary>
        /// A region name the manager does not hold is ignored, as the callers expect when the hosting
        /// view is not shown.
        /// </summary>
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            if (Regions.ContainsRegionWithName(regionName))
            {
                Regions[regionName].RequestNavigate(source, navigationParameters);
            }
        }
    }
}
