using System.Diagnostics;

namespace Aurora.Utils
{
    public static class ProcessUtils
    {
        /// <summary>
        /// Whether a process of this name (without ".exe") runs in the current session or another.
        /// </summary>
        public static bool AnyProcessExists(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process process in processes)
            {
                process.Dispose();
            }
            return processes.Length > 0;
        }
    }
}
