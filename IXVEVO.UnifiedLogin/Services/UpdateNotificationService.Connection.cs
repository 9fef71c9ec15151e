namespace IXVEVO.UnifiedLogin.Services
{
    public partial class UpdateNotificationService
    {
        /// <summary>
        /// Detaches the handlers, disposes the cached connection and clears it, so IsConnected is
        /// false and the next Open makes a new one.
        /// </summary>
        private void DisposeConnection()
        {
            if (_connection == null)
            {
                return;
            }
            _connection.RequestReceived -= ConnectionOnRequestReceived;
            _connection.ServiceClosed -= ConnectionOnServiceClosed;
            _connection.Dispose();
            _connection = null;
        }
    }
}
