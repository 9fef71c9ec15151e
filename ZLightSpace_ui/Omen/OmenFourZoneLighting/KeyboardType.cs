namespace Omen.OmenFourZoneLighting
{
    /// <summary>
    /// The lighting helper reports one of these as its exit code.
    /// </summary>
    public enum KeyboardType
    {
        /// <summary>
        /// No lighting keyboard was found.
        /// </summary>
        Missing = 0,

        /// <summary>
        /// A keyboard whose lighting cannot be driven.
        /// </summary>
        Unsupported = 1,

        /// <summary>
        /// Lit in four zones.
        /// </summary>
        FourZone = 2,

        /// <summary>
        /// Lit key by key.
        /// </summary>
        PerKey = 3
    }
}
