namespace Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.Internal.Providers
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Set Global OptOut Request DataContract
    /// </summary>
    [DataContract]
    internal sealed class SetGlobalOptOutRequest
    {
        /// <summary>
        /// Gets or sets OptOut
        /// </summary>
        [DataMember(Name = "OptOut")]
        public bool OptOut { get; set; }
    }
}
