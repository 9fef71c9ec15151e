/*
 * Reports whether the UI or background process of the app is running, by looking up processes by
 * name each time a property is read.
 */
using System.Diagnostics;

namespace IXVEVO.Omen.OmenCommonLib.Utilities
{
    public class OmenSessionHelper
    {
        private const string BACKGROUND_APP_NAME = "ZLightSpace-background";
        private const string MAIN_APP_NAME = "ZLightSpace-ui";
        
        public static bool IsOmenUiRunning => IsAppRunning(MAIN_APP_NAME);
        public static bool IsOmenBackgroundRunning => IsAppRunning(BACKGROUND_APP_NAME);
        
        
        /// <summary>
        /// Process names are given without the .exe extension.
        /// </summary>
        private static bool IsAppRunning(string procName)
        {
            try
            {
                // return true if any proces by the given name is found    
                return Process.GetProcessesByName(procName).Length > 0;
            }
            catch
            {
                // Any error while listing processes is reported as not running.
                return false;
            }
        }
        

    }
}
