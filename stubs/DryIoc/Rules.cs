// Stand-in for DryIoc's container rules: the rules the program turns on, and what a second
// registration of the same service does.
namespace DryIoc
{
    public enum IfAlreadyRegistered
    {
        /// <summary>
        /// The later registration takes the place of the earlier one.
        /// </summary>
        Replace,

        /// <summary>
        /// The earlier registration stays; the later one is ignored.
        /// </summary>
        Keep
    }

    /// <summary>
    /// Immutable: each With... method returns a copy with that rule changed.
    /// </summary>
    public sealed class Rules
    {
        public static readonly Rules Default = new Rules(false, IfAlreadyRegistered.Replace);

        private Rules(bool autoConcreteTypeResolution, IfAlreadyRegistered defaultIfAlreadyRegistered)
        {
            AutoConcreteTypeResolution = autoConcreteTypeResolution;
            DefaultIfAlreadyRegistered = defaultIfAlreadyRegistered;
        }

        /// <summary>
        /// An unregistered concrete class is built through its constructor.
        /// </summary>
        public bool AutoConcreteTypeResolution { get; }

        public IfAlreadyRegistered DefaultIfAlreadyRegistered { get; }

        public Rules WithAutoConcreteTypeResolution()
        {
            return new Rules(true, DefaultIfAlreadyRegistered);
        }

        public Rules WithDefaultIfAlreadyRegistered(IfAlreadyRegistered ifAlreadyRegistered)
        {
            return new Rules(AutoConcreteTypeResolution, ifAlreadyRegistered);
        }

        /// <summary>
        /// Accepted and changes nothing: nothing disposes the container, so it keeps no objects.
        /// </summary>
        public Rules WithTrackingDisposableTransients()
        {
            return this;
        }
    }
}
