/*
 * Builds the remote FTP path of a package file from a server root, FolderName and FileName,
 * refining the file name from a live directory listing. Reading FileFullPath lists the OmenPath
 * directory through GetFilesInformation, takes the first entry whose name contains the searched
 * marker, and writes that name back into FileName. Each read therefore costs a network round trip
 * and can change state.
 */
namespace IXVEVO.FeedbackModule.Models
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using Utilities;

    public class SoftpaqSetting
    {
        public string FileName = string.Empty;
        public string FolderName = string.Empty;
        public bool UseOmenFTP = true;
        public string TestVersion = string.Empty;
        public string TestFileName = string.Empty;

        private const string SoftpaqPath = "ftp://ftp.hp.com/pub/softpaq";
        public const string OmenPath = "ftp://ftp.hp.com/pub/caps-softpaq/Omen";

        /// <summary>
        /// Pairs a listing entry's name with the directory address it came from.
        /// </summary>
        private struct DirectoryItem
        {
            public Uri BaseUri;
            public string Name;
            public string AbsolutePath
            {
                get
                {
                    return string.Format("{0}/{1}", BaseUri, Name);
                }
            }
        }

        private List<DirectoryItem> GetFilesInformation(string address)
        {
            var result = new List<DirectoryItem>();
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(address);
            request.Method = "LIST";
            request.UsePassive = true;
            request.UseBinary = true;
            request.KeepAlive = false;
            // Setting Proxy to null sends the request directly rather than through the system
            // default proxy.
            request.Proxy = null;
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
            {
                // Splits on CRLF only and drops blank lines, so a trailing newline adds no empty
                // entry.
                var files = sr.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var file in files)
                {
                    // Takes the last space-separated token as the name: for example, '-rw-r--r-- 1
                    // ftp ftp 1024 a.exe' gives 'a.exe'.
                    string[] info = file.Split(' ');
                    result.Add(new DirectoryItem { BaseUri = new Uri(address), Name = info[info.Length - 1] });
                }
            }
            return result;
        }

        public string FileFullPath
        {
            get
            {
                string file = FileName;
                string server = UseOmenFTP ? OmenPath : SoftpaqPath;
                var path = Path.Combine(server, FolderName, file);
                // If no entry matches, FileName and path keep the values built from the fields
                // above; break keeps only the first match.
                foreach (var f in GetFilesInformation(OmenPath))
                {
                    if (f.Name.Contains("OMENLogCollector"))
                    {
                        file = f.Name;
                        FileName = f.Name;

                        path = Path.Combine(server, FolderName, file);
                        break;
                    }
                }
                OMENEventSource.Log.Info("softpaq file full path : " + path);
                return path;
            }
        }
    }
}
