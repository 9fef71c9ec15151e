// Stands in for the Enterprise Library Semantic Logging Application Block; written from the callers in 003 and 006.
namespace Microsoft.Practices.EnterpriseLibrary.SemanticLogging.Utility
{
    using System;

    /// <summary>
    /// Argument checks used by the sinks.
    /// </summary>
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotNullOrEmpty(string argumentValue, string argumentName)
        {
            if (string.IsNullOrEmpty(argumentValue))
            {
                throw new ArgumentException("The value can not be null or empty.", argumentName);
            }
        }
    }
}
