using System;
using Windows.ApplicationModel;
using Windows.Management.Deployment;

namespace IXVEVO.OmenShareCommonLib
{
    /// <summary>
    /// Utility class that contains common methods
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Private constructor that prevents the creation of instances of this class.
        /// </summary>
        private Utility()
        {
        }

        /// <summary>
        /// Returns true if a package is installed.
        /// </summary>
        /// <param name="packageName">Package name.</param>
        /// <returns>true if a package is installed.</returns>
        public static bool IsAppInstalled(string packageName)
        {
            var pm = new PackageManager();
            // An empty user security identifier asks for the packages of the current user only.
            var packages = pm.FindPackagesForUser(string.Empty);

            foreach (Package p in packages)
            {
                // Name is compared exactly and case-sensitively; the first match wins.
                if (p.Id.Name == packageName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the installed package with the given name.
        /// </summary>
        /// <param name="packageName">Package name.</param>
        /// <returns>the package, or null if it is not installed.</returns>
        private static Package GetPackage(string packageName)
        {
            var pm = new PackageManager();
            var packages = pm.FindPackagesForUser(string.Empty);
            foreach (Package p in packages)
            {
                if (p.Id.Name == packageName)
                {
                    return p;
                }
            }

            // Null tells callers the package is not installed for this user.
            return null;
        }

        /// <summary>
        /// Returns the version of the software that is running
        /// </summary>
        public static Version CurrentPackageVersion()
        {
            // Package.Current throws when the process runs without package identity.
            return ToVersion(Package.Current.Id.Version); 
        }

        /// <summary>
        /// Converts a package version to a System.Version
        /// </summary>
        public static Version ToVersion(PackageVersion v)
        {
            return Version.Parse($"{v.Major}.{v.Minor}.{v.Build}.{v.Revision}");
        }

        /// <summary>
        /// Returns the version of the package
        /// </summary>
        /// <param name="packageName">Package name.</param>
        /// <returns>package version.</returns>
        public static Version GetVersion(string packageName)
        {
            // The fallback has only two components, so Build and Revision read as -1 and it
            // compares lower than any installed version.
            Version v = new Version(0,0);

            var package = Utility.GetPackage(packageName);
            if (package != null)
            {
                return ToVersion(package.Id.Version);
            }

            return v;

        }
    }
}
