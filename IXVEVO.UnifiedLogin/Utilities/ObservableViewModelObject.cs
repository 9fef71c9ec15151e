namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Holds a view model as a plain object; setting ViewModel raises no change notification.
    /// </summary>
    public class ObservableViewModelObject
    {
        /// <summary>
        /// Gets or sets the View model that is displayed.
        /// </summary>
        public object ViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableViewModelObject"/> class.
        /// </summary>
        /// <param name="viewModel">The view model that will be wrapped.</param>
        public ObservableViewModelObject(object viewModel)
        {
            this.ViewModel = viewModel;
        }
    }
}
