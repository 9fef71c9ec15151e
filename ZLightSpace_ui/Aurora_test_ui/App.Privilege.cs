using System.Security.Principal;

namespace Aurora_test_ui
{
    public partial class App
    {
        /// <summary>
        /// True when the process does not run elevated (not as administrator).
        /// </summary>
        private static bool IsPrivilegeNeeded()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return !new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
