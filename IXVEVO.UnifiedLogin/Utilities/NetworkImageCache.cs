/*
 * Downloads images into a cache folder under LocalApplicationData and checks whether an image is
 * already there. DownloadAvatarImage joins a base URL with a file name and reports success.
 * HitAsync takes a full URL, names the file after its last path segment, and logs each step. Both
 * share IsWritingFile as a claim on each file name, so at most one download writes a given file at
 * a time. A download that finds the name already claimed still reads the whole response but throws
 * it away.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Dynamic;
using HttpMultipartParser;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class NetworkImageCache
    {
        static readonly string AppCacheDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices", "AvatarImageCache");
        /// <summary>
        /// Shared by both download methods. A key is present only while a download holds the file
        /// open for writing, and the value itself is never read.
        /// </summary>
        static readonly Dictionary<string, bool> IsWritingFile = new Dictionary<string, bool>();

        public static async Task<bool> DownloadAvatarImage(string url, string fileName)
        {
            if (!Directory.Exists(AppCacheDirectory))
            {
                Directory.CreateDirectory(AppCacheDirectory);
            }

            var requestUri = new Uri(url + fileName);
            var localFile = AppCacheDirectory + @"\" + fileName;
            FileStream queuedFileStream = null;

            WebRequest myWebRequest = WebRequest.Create(requestUri);
            // The timeout is in milliseconds: 30 * 1000 = 30000, that is, 30 seconds.
            myWebRequest.Timeout = 30 * 1000;

            try
            {
                var response = await myWebRequest.GetResponseAsync();
                    
                 Stream stream = null;

                stream = response.GetResponseStream();

                // Downloads resume on pool threads, so the claim on a file name is taken under a
                // lock, and only once its file is open.
                lock (IsWritingFile)
                {
                    if (!IsWritingFile.ContainsKey(fileName))
                    {
                        queuedFileStream = new FileStream(localFile, FileMode.Create, FileAccess.Write);
                        IsWritingFile[fileName] = true;
                    }
                }

                using (stream)
                {
                    byte[] bytebuffer = new byte[100];
                    int bytesRead;

                    // The last pass reads 0 bytes and writes 0 bytes, which changes nothing, and
                    // then the loop ends.
                    do
                    {
                        bytesRead = await stream.ReadAsync(bytebuffer, 0, 100);
                        if (queuedFileStream != null)
                        {
                            await queuedFileStream.WriteAsync(bytebuffer, 0, bytesRead);
                        }
                    } while (bytesRead > 0);

                    if (queuedFileStream != null)
                    {
                        await queuedFileStream.FlushAsync();
                        queuedFileStream.Dispose();
                        queuedFileStream = null;
                        lock (IsWritingFile) IsWritingFile.Remove(fileName);
                    }
                    // Also reached when another download held the claim and nothing was written.
                    // True means only that the response was read to its end.
                    return true;
                }

            }
            catch (WebException) { }
            finally
            {
                // A download that did not finish closes and deletes its partial file and gives up
                // the claim on the name, so the next download writes it again.
                if (queuedFileStream != null)
                {
                    queuedFileStream.Dispose();
                    File.Delete(localFile);
                    lock (IsWritingFile) IsWritingFile.Remove(fileName);
                }
            }
            // Reached only after a WebException, once the finally block has cleaned up.
            return false;
        }

        /// <summary>
        /// Decides whether an image is cached only by whether a file with the URL's last path
        /// segment exists in the cache folder. No network call is made.
        /// </summary>
        public static bool ImageIsCached(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            Uri myUri;
            // Relative or malformed URLs count as not cached.
            if (!Uri.TryCreate(url, UriKind.Absolute, out myUri))
            {
                return false;
            }

            StringBuilder localFile;
            localFile = new StringBuilder();
            string[] tokens = url.Split(new[] { '/' });
            if (tokens.Length != 0)
                localFile.Append(tokens[tokens.Length - 1]);
            string fileName = localFile.ToString();
            localFile = new StringBuilder();
            localFile.Append(AppCacheDirectory + @"\" + fileName);
            return System.IO.File.Exists(localFile.ToString());

        }

        /// <summary>
        /// Same download-and-claim pattern as DownloadAvatarImage, but the file name comes from the
        /// URL's last segment. All failures inside the try are logged instead of returned.
        /// </summary>
        public static async Task HitAsync(string url, string metaHashValue)
        {
            UNIFIEDEventSource.Log.Info("In Hit Async for: " + url);
            // Runs before the try, so a malformed URL throws UriFormatException straight to the
            // caller.
            var requestUri = new Uri(url);
            var localFile = new StringBuilder();
            string[] tokens = url.Split(new[] { '/' });
            if (tokens.Length != 0)
                localFile.Append(tokens[tokens.Length - 1]);
            FileStream queuedFileStream = null;
            string fileName = localFile.ToString();
            localFile = new StringBuilder();
            localFile.Append(AppCacheDirectory + @"\" + fileName);
            WebRequest myWebRequest = WebRequest.Create(requestUri);
            myWebRequest.Timeout = 30 * 1000;

            try
            {            
                var response = await myWebRequest.GetResponseAsync();
                UNIFIEDEventSource.Log.Info("In Hit Async: Retrieved file: " + url);
                var stream = response.GetResponseStream();

                if (stream == null)
                {
                    return;
                }

                lock (IsWritingFile)
                {
                    if (!IsWritingFile.ContainsKey(fileName))
                    {
                        // Unlike DownloadAvatarImage, this method does not create the cache
                        // folder. If the folder is missing, the FileStream constructor throws, and
                        // the catch below logs the error.
                        queuedFileStream = new FileStream(localFile.ToString(), FileMode.Create, FileAccess.Write);
                        IsWritingFile[fileName] = true;
                    }
                }

                using (stream)
                {
                    // The buffer is 256 bytes, compared with 100 in DownloadAvatarImage. The size
                    // changes only how many reads a file takes.
                    byte[] bytebuffer = new byte[256];
                    int bytesRead;

                    do
                    {
                        bytesRead = await stream.ReadAsync(bytebuffer, 0, 256);
                        if (queuedFileStream != null)
                        {
                            await queuedFileStream.WriteAsync(bytebuffer, 0, bytesRead);                            
                        }
                    } while (bytesRead > 0);

                    if (queuedFileStream != null)
                    {
                        UNIFIEDEventSource.Log.Info("In Hit Async: writing file: " + url);
                        await queuedFileStream.FlushAsync();
                        UNIFIEDEventSource.Log.Info("In Hit Async: wriring successful: " + url);
                        queuedFileStream.Dispose();
                        queuedFileStream = new FileStream(localFile.ToString(), FileMode.Open, FileAccess.Read);
                        queuedFileStream.Position = 0;
                        queuedFileStream.Dispose();
                        queuedFileStream = null;
                        lock (IsWritingFile) IsWritingFile.Remove(fileName);
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("HitAsync: Got Exception:" + ex.ToString());
            }
            finally
            {
                // As in DownloadAvatarImage, a copy that did not finish leaves no partial file and
                // no claim behind.
                if (queuedFileStream != null)
                {
                    queuedFileStream.Dispose();
                    File.Delete(localFile.ToString());
                    lock (IsWritingFile) IsWritingFile.Remove(fileName);
                }
            }
            return;
        }
    }
}
