/*
 * Starts the Prism application on a DryIoc container. It builds the container, adds the
 * unified-login module and creates the shell by resolving MainWindow after registering an event
 * aggregator. Then it shows the window, closes the splash screen and raises the tutorial event. It
 * also keeps a tutorial-accepted flag under the current user's registry.
 */
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System.Windows;
using Prism.DryIoc;
using System;
using ZLightSpace_ui.ViewModels;
using ZLightSpace_ui.Views;
using DryIoc;
using Microsoft.Win32;

namespace ZLightSpace_ui
{
    class Bootstrapper : DryIocBootstrapper
   {

       protected override DependencyObject CreateShell()
       {
           // Registered before MainWindow is resolved, so anything resolved with it that takes
           // IEventAggregator, such as MainWindowViewModel, can receive this instance.
           IEventAggregator ea = new EventAggregator();
           Container.RegisterInstance(ea);
           // return the main window to start OMEN UI.
           return Container.Resolve<MainWindow>();
       }
        const string subkey = "Software\\ZLightSpace";
        const string keyname = "_TutorialLaunch";

        /// <summary>
        /// Static, so subscribers need no bootstrapper reference. It is raised only after the main
        /// window is shown.
        /// </summary>
        public static event LaunchTutorialWindow LaunchTutorialEvent;
        public delegate void LaunchTutorialWindow();
        public void AcceptTutorial()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey);
            key?.Dispose();
            // CreateSubKey opens the key for writing, or creates it if absent.
            key = Registry.CurrentUser.CreateSubKey(subkey);
            // Convert.ToInt32(true) is 1, stored as the flag value.
            key.SetValue(keyname, Convert.ToInt32(true));
            key.Dispose();
        }

        /// <summary>
        /// Only a stored value of exactly 1 gives true. A missing key leaves -1, and a missing
        /// value reads as null, which converts to 0, so both give false.
        /// </summary>
        public bool GetTutorialAcceptanceStatus()
        {
            int regvalue = -1;
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey);
            if (key != null)
            {
                regvalue = Convert.ToInt32(key.GetValue(keyname));
            }
            if (regvalue == 1)
            {
                return true;
            }
            return false;
        }

        protected override void InitializeShell()
     {
           // With no main window nothing is shown, the splash stays open and the tutorial event is
           // not raised.
           if(Application.Current.MainWindow != null)
           {
               Application.Current.MainWindow.Show();
               SplashScreenV2.CloseSplashScreen();
            LaunchTutorialEvent?.Invoke();
           }
       }

       protected override IModuleCatalog CreateModuleCatalog()
       {
           // The unified-login module registers its dialogs and views before the shell is made.
           return base.CreateModuleCatalog().AddModule(typeof(IXVEVO.UnifiedLogin.UnifiedLogin));
       }

       protected override IContainer CreateContainer()
       {
           // Auto concrete resolution lets unregistered classes such as MainWindow be resolved.
           // Keep makes a repeated registration of a service keep the first one. Disposable
           // transients are tracked and disposed with the container.
           return new Container(
               Rules.Default
                   .WithAutoConcreteTypeResolution()
                   .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Keep)
                   .WithTrackingDisposableTransients());
       }
    }
}
