// Stand-in for Prism's logging namespace (Prism.Logging): callers import the namespace and call nothing in it.
namespace Prism.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message);
    }
}
