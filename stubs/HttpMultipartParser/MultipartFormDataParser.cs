// Stand-in for HttpMultipartParser's MultipartFormDataParser: reads a multipart/form-data body and
// keeps its file parts. The boundary is the body's first line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace HttpMultipartParser
{
    public class FilePart
    {
        public FilePart(string name, string fileName, Stream data)
        {
            Name = name;
            FileName = fileName;
            Data = data;
        }

        public string Name { get; }

        public string FileName { get; }

        public Stream Data { get; }
    }

    public class MultipartFormDataParser
    {
        private static readonly byte[] LineBreak = { (byte)'\r', (byte)'\n' };
        private static readonly byte[] HeaderEnd = { (byte)'\r', (byte)'\n', (byte)'\r', (byte)'\n' };

        private readonly List<FilePart> _files = new List<FilePart>();

        public MultipartFormDataParser(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                Parse(buffer.ToArray());
            }
        }

        private MultipartFormDataParser(byte[] body)
        {
            Parse(body);
        }

        /// <summary>
        /// The parts that carry a file name, in body order.
        /// </summary>
        public IReadOnlyList<FilePart> Files => _files;

        public static async Task<MultipartFormDataParser> ParseAsync(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                await stream.CopyToAsync(buffer).ConfigureAwait(false);
                return new MultipartFormDataParser(buffer.ToArray());
            }
        }

        private void Parse(byte[] body)
        {
            int firstLineEnd = IndexOf(body, LineBreak, 0);
            if (firstLineEnd < 0)
            {
                throw new InvalidDataException("The body has no boundary line.");
            }
            string boundaryLine = Encoding.ASCII.GetString(body, 0, firstLineEnd).TrimEnd();
            if (!boundaryLine.StartsWith("--", StringComparison.Ordinal))
            {
                throw new InvalidDataException("The body does not start with a multipart boundary.");
            }
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n" + boundaryLine);

            int partStart = firstLineEnd + LineBreak.Length;
            while (true)
            {
                int partEnd = IndexOf(body, delimiter, partStart);
                if (partEnd < 0)
                {
                    throw new InvalidDataException("A part has no closing boundary.");
                }
                AddPart(body, partStart, partEnd);

                int afterDelimiter = partEnd + delimiter.Length;
                if (afterDelimiter + 1 < body.Length && body[afterDelimiter] == '-' && body[afterDelimiter + 1] == '-')
                {
                    return;
                }
                int nextLine = IndexOf(body, LineBreak, afterDelimiter);
                if (nextLine < 0)
                {
                    return;
                }
                partStart = nextLine + LineBreak.Length;
            }
        }

        private void AddPart(byte[] body, int start, int end)
        {
            int headersEnd = IndexOf(body, HeaderEnd, start);
            if (headersEnd < 0 || headersEnd > end)
            {
                throw new InvalidDataException("A part has no header end.");
            }
            string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
            string name = HeaderParameter(headers, "name");
            string fileName = HeaderParameter(headers, "filename");
            // Parts without a filename are dropped here. The HttpMultipartParser library keeps
            // them as form parameters.
            if (fileName == null)
            {
                return;
            }
            int dataStart = headersEnd + HeaderEnd.Length;
            var data = new MemoryStream(body, dataStart, end - dataStart, false);
            _files.Add(new FilePart(name, fileName, data));
        }

        /// <summary>
        /// A parameter of the Content-Disposition header, quoted or not; null when absent.
        /// </summary>
        private static string HeaderParameter(string headers, string parameter)
        {
            foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!line.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                Match match = Regex.Match(line, @";\s*" + parameter + @"=(""(?<v>[^""]*)""|(?<v>[^;\s]*))", RegexOptions.IgnoreCase);
                return match.Success ? match.Groups["v"].Value : null;
            }
            return null;
        }

        private static int IndexOf(byte[] haystack, byte[] needle, int start)
        {
            for (int i = start; i <= haystack.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && haystack[i + j] == needle[j])
                {
                    j++;
                }
                if (j == needle.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
