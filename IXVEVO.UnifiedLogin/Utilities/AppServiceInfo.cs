namespace IXVEVO.UnifiedLogin.Utilities
{
    using Windows.ApplicationModel.AppService;

    /// <summary>
    /// Load application information.
    /// </summary>
    class AppServiceInfo
    {
        /// <summary>
        /// Define OmenAppService..
        /// </summary>
        public AppServiceConnection omenAppService;

        /// <summary>
        /// Define cryptUtility.
        /// </summary>
        public CryptUtility crypter = new CryptUtility();
    }
}
