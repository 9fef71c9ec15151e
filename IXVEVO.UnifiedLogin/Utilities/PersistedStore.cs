namespace IXVEVO.UnifiedLogin.Utilities
{
    using IXVEVO.UnifiedLogin.Constants;

    /// <summary>
    /// Store class for <see cref="PersistedStore"/>.
    /// </summary>
    public class PersistedStore
    {
        private PersistedData _persistedData;

        private bool _isFriendWidgetPinned;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistedStore"/> class.
        /// </summary>
        public PersistedStore()
        {
            _persistedData = PersistedData.Instance;
            this.Initialize();
        }

        private void Initialize()
        {
            // On first run the key is missing, and the failed read leaves value false, so false
            // becomes the stored default.
            if (!this._persistedData.GetData(Constants.IsFriendWidgetPinned, out bool value))
            {
                this._persistedData.SetData(Constants.IsFriendWidgetPinned, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the friend widget is pinned.
        /// </summary>
        public virtual bool IsFriendWidgetPinned
        {
            get
            {
                // Reads the stored value on every get; the field only keeps the last read. A
                // missing key reads as false.
                this._persistedData.GetData(Constants.IsFriendWidgetPinned, out this._isFriendWidgetPinned);
                return this._isFriendWidgetPinned;
            }

            set
            {
                this._isFriendWidgetPinned = value;
                // Each set writes the whole settings file.
                this._persistedData.SetData(Constants.IsFriendWidgetPinned, value);
            }
        }
    }
}
