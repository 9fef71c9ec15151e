// Stand-in for DryIoc's container rules: the three rules the program turns on, and what a second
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
        public static readonly Rules Default = new Rules(false, IfAlreadyRegistered.Replace, false);

        private Rules(bool autoConcreteTypeResolution, IfAlreadyRegistered defaultIfAlreadyRegistered, bool trackingDisposableTransients)
        {
            AutoConcreteTypeResolution = autoConcreteTypeResolution;
            DefaultIfAlreadyRegistered = defaultIfAlreadyRegistered;
            TrackingDisposableTransients = trackingDisposableTransients;
        }

        /// <summary>
        /// An unregistered concrete class is built through its constructor.
        /// </summary>
        public bool AutoConcreteTypeResolution { get; }

        public IfAlreadyRegistered DefaultIfAlreadyRegistered { get; }

        /// <summary>
        /// Disposable objects the container builds are kept and disposed with the container.
        /// </summary>
        public bool TrackingDisposableTransients { get; }

        public Rules WithAutoConcreteTypeResolution()
        {
            return new Rules(true, DefaultIfAlreadyRegistered, TrackingDisposableTransients);
        }

        public Rules WithDefaultIfAlreadyRegistered(IfAlreadyRegistered ifAlreadyRegistered)
        {
            return new Rules(AutoConcreteTypeResolution, ifAlreadyRegistered, TrackingDisposableTransients);
        }

        public Rules WithTrackingDisposableTransients()
        {
            return new Rules(AutoConcreteTypeResolution, DefaultIfAlreadyRegistered, true);
        }
    }
}
