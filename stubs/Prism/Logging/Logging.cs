// Stand-in for Prism's logging namespace (Prism.Logging): callers import it and use nothing in it,
// so it holds only this placeholder type, which keeps the namespace in the assembly.
namespace Prism.Logging
{
    internal static class LoggingNamespace
    {
    }
}
