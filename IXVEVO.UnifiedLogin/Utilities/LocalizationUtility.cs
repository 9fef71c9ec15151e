using System;
using System.Threading;
using System.IO;
using System.Windows;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Load additional language resources if the current UI culture is not in English.
    /// </summary>
    public class LocalizationUtility
    {
        private static string LANGUAGE_ENGLISH = "en-";
        private static string RESOURCE_PATH = "/IXVEVO.UnifiedLogin;component/Languages/ResourceDictionary_{0}.xaml";

        /// <summary>
        /// Does nothing when the culture name is empty or contains "en-". Otherwise it merges the
        /// dictionary named after the full lower-cased culture name, such as "fr-fr".
        /// </summary>
        public static void LoadLocalizedResourceDictionary()
        {
            var name = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
            if (string.IsNullOrEmpty(name) || name.Contains(LANGUAGE_ENGLISH))
            {
                return;
            }

            var uri = new Uri(string.Format(RESOURCE_PATH, name), UriKind.Relative);
            try
            {
                var resourceDictionary = Application.LoadComponent(uri) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
            catch (IOException)
            {
                // it is normal to not find the resource dictionary.
                // it happens while the current UI language is not setup
                // for UL application or Windows in general, e.g en-cn or cn-tw
                // When it happens, just ignore the exception and use the 
                // default language, en-us.
            }
        }
    }
}
