// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in the analytics library and the unified login.
// Callers import this namespace and use nothing in it, so it holds only this placeholder type,
// which keeps the namespace in the assembly.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Utility
{
    internal static class UtilityNamespace
    {
    }
}
