/*
 * Groups a name, a file name and a data stream as one part.
 */
using System.IO;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class MultiPart
    {
        public string Name { get; set; }

        public string FileName { get; set; }

        public Stream Data { get; set; }
    }
}
