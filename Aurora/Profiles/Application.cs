using System.Windows.Controls;

namespace Aurora.Profiles
{
    /// <summary>
    /// A lighting profile: its settings and the control that shows it.
    /// </summary>
    public class Application
    {
        private Control _control;

        public Application(ApplicationConfig config)
        {
            Config = config;
        }

        public ApplicationConfig Config { get; }

        /// <summary>
        /// Built on first use, on the UI thread that asks for it.
        /// </summary>
        public Control Control
        {
            get
            {
                if (_control == null)
                {
                    _control = new ContentControl { Content = Config.Name };
                }
                return _control;
            }
        }
    }
}
