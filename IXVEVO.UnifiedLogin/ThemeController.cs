using IXVEVO.UnifiedLogin.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Windows.UI.ViewManagement;

namespace IXVEVO.UnifiedLogin
{
    /// <summary>
    /// Swaps the application's merged theme dictionaries between default and high-contrast light or
    /// dark, driven by the Windows accessibility settings.
    /// </summary>
    public class ThemeController
    {
        /// <summary>
        /// The theme name is formatted into the {0} slot, so each WindowsThemeEnum member name must
        /// match a XAML file under Styles/Themes.
        /// </summary>
        private readonly string _themeURI = "pack://application:,,,/IXVEVO.UnifiedLogin;component/Styles/Themes/{0}.xaml";

        /// <summary>
        /// items included in here will be "white" high contrast theme while all others will be dark (default) high contrast theme.
        /// </summary>
        private readonly Dictionary<string, string> _highContrastWhiteColorSchemes = new Dictionary<string, string>()
        {
            {"(en-US)", "High Contrast White"},
            {"(ar-SA)", "أبيض عالي التباين"},
            {"(zh-cn)", "高对比白色"},
            {"(zh-tw)", "白底黑字"},
            {"(hr-HR)", "Bijelo s visokim kontrastom"},
            {"(cs-CZ)", "Vysoký kontrast - bílá"},
            {"(da-DK)", "Hvid med stor kontrast"},
            {"(nl-NL)", "Wit - hoog contrast"},
            {"(fi-FI)", "Suurikontrastinen valkoinen"},
            {"(fr-FR)", "Contraste blanc élevé"},
            {"(de-DE)", "Kontrast Weiß"},
            {"(el-GR)", "Λευκό\u00A0με\u00A0αντιθέσεις"},
            {"(it-IT)", "Bianco a contrasto elevato"},
            {"(ja-JP)", "Högkontrast vit"},
            {"(ko-KR)", "고대비 흰색"},
            {"(lv-LV)", "Liels Kontrasts, balts" },
            {"(lt-LT)", "Didelio kontrasto balta " },
            {"(nb-NO)", "Høykontrast-hvitt"},
            {"(pl-PL)", "Biel o dużym kontraście "},
            {"(pt-pt)", "Branco de alto\u00A0contraste"},
            {"(ru-RU)", "Контрастная\u00A0белая" },
            {"(sr-RS)", "Visoki Kontrast belo"},
            {"(sk-SK)", "Vysoký kontrast - biela"},
            {"(sl-SI)", "Visokokontrastna\u00A0bela"},
            {"(es-ES)", "Blanco en alto contraste"},
            {"(sv-SE)", "Högkontrast vit"}
        };

        /// <summary>
        /// Also names the dictionaries to remove on the next switch, so it must still hold the
        /// applied theme when ApplyTheme starts.
        /// </summary>
        virtual public WindowsThemeEnum CurrentTheme { get; set; }

        /// <summary>
        /// Order matters: the old theme's dictionaries are removed while CurrentTheme still names
        /// them, and only then is CurrentTheme replaced.
        /// </summary>
        public void ApplyTheme()
        {
            try
            {
                RemoveResourcesOfExistingTheme();
                SetTheme();
            }
            catch (Exception e)
            {
                // On failure the theme falls back to default, and the finally block still adds
                // resources, so the app never ends up with no theme dictionaries.
                UNIFIEDEventSource.Log.Error(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t Exception while applying theme. Exception: ", DateTime.Now) + e.ToString());
                CurrentTheme = WindowsThemeEnum.DefaultTheme;
            }
            finally
            {
                // Runs whether or not removal or detection threw.
                AddResourcesForNewTheme();
            }
        }

        /// <summary>
        /// Looping through the resource dictionary for theme to remove those resources from the application. We loop through
        /// the dictionary's merged dictionaries because WPF does not allow removing a merged dictionary directly. As the first
        /// step of this process we need to create a new resource dictionary for the current theme so that we can get its
        /// merged dictionaries.
        /// </summary>
        internal void RemoveResourcesOfExistingTheme()
        {
            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t RemoveResourcesOfExistingTheme Started", DateTime.Now));

            // Create new resource dictionary with the current theme
            ResourceDictionary themeResourceDict = new ResourceDictionary();
            // Builds the URI from the theme applied last, so the dictionaries removed are the ones
            // added before.
            string themeUri = string.Format(this._themeURI, CurrentTheme);
            themeResourceDict.Source = new Uri(themeUri, UriKind.RelativeOrAbsolute);

            // Remove merged dictionaries from the application's ResourceDictionary
            foreach (var resourceDict in themeResourceDict.MergedDictionaries)
            {
                if (resourceDict != null)
                {
                    var currentResources = Application.Current.Resources.MergedDictionaries;
                    if (currentResources != null)
                    {
                        // Matched by source string, because the loaded instances differ from the
                        // ones the application holds.
                        ResourceDictionary sourceDict = currentResources.FirstOrDefault(x => x.Source != null && x.Source.ToString() == resourceDict.Source.ToString());
                        // When no match is found, sourceDict is null and Remove leaves the
                        // collection unchanged.
                        currentResources.Remove(sourceDict);
                    }
                }
            }

            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t RemoveResourcesOfExistingTheme Completed", DateTime.Now));
        }

        /// <summary>
        /// Set theme type in the ThemeController
        /// </summary>
        private void SetTheme()
        {
            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t SetTheme Started Theme = {1}", DateTime.Now, CurrentTheme));
            try
            {
                AccessibilitySettings windowsAccessibilitySettings = new AccessibilitySettings();

                //dark high contrast theme is default for any configurations, so first assign it as default, then assign the white conterpart
                //if the value is included in _highContrastWhiteColorSchemes dictionary
                if (windowsAccessibilitySettings.HighContrast)
                {
                    // Any high-contrast scheme not in the list counts as dark.
                    CurrentTheme = WindowsThemeEnum.HighContrastDarkTheme;

                    // The match is on the scheme's display name, which is localized, so only the
                    // exact listed strings, including trailing spaces and non-breaking spaces,
                    // select the light theme.
                    if (this._highContrastWhiteColorSchemes.ContainsValue(windowsAccessibilitySettings.HighContrastScheme))
                    {
                        CurrentTheme = WindowsThemeEnum.HighContrastLightTheme;
                    }
                }
                else
                {
                    CurrentTheme = WindowsThemeEnum.DefaultTheme;
                }
            }
            catch (Exception e)
            {
                // If the settings cannot be read, CurrentTheme keeps its earlier value and that
                // theme is added again.
                UNIFIEDEventSource.Log.Error(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t Exception while SetTheme. Exception: ", DateTime.Now) + e.ToString());
            }

            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t SetTheme Completed Theme = {1}", DateTime.Now, CurrentTheme));
        }

        /// <summary>
        /// Looping through the resource dictionary for theme to add those resources to the application. We loop through
        /// the dictionary's merged dictionaries because WPF does not allow adding a merged dictionary directly. As the first
        /// step of this process we need to create a new resource dictionary for the current theme so that we can get its
        /// merged dictionaries.
        /// </summary>
        internal void AddResourcesForNewTheme()
        {
            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t AddResourcesForNewTheme Started", DateTime.Now));

            // Create new resource dictionary with the current theme
            ResourceDictionary themeResourceDict = new ResourceDictionary();
            themeResourceDict.Source = new Uri(string.Format(this._themeURI, this.CurrentTheme), UriKind.RelativeOrAbsolute);

            foreach (var resourceDict in themeResourceDict.MergedDictionaries)
            {
                var currentResources = Application.Current.Resources.MergedDictionaries;
                // Skips dictionaries already present, so calling this twice adds no duplicates.
                if (!currentResources.Any(x => x.Source != null && x.Source == resourceDict.Source))
                {
                    currentResources.Add(resourceDict);
                }
            }

            UNIFIEDEventSource.Log.Info(string.Format("{0:yyyy-MM-dd HH:mm:ss} \t AddResourcesForNewTheme Completed", DateTime.Now));
        }
    }
}
