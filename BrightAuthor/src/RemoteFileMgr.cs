using System;
using System.Text;
using System.Windows;

using System.Collections.Generic;
using System.Security.Cryptography;

namespace BrightAuthor
{
    /// <summary>
    /// Summary description for RemoteFileMgr.
    /// </summary>
    class RemoteFileMgr
    {
        /// <summary>
        /// Keyed by URL; this static map is shared process-wide and is not synchronized.
        /// </summary>
        private static Dictionary<string, RemoteFile> _remoteFiles = new Dictionary<string, RemoteFile>();

        public static Dictionary<string, RemoteFile> GetRemoteFileList()
        {
            return _remoteFiles;
        }

        public static void ClearRemoteFiles()
        {
            _remoteFiles.Clear();
        }

        public static void AddRemoteFile(RemoteFile remoteFile)
        {
            // Throws if the URL is already present; use ReplaceRemoteFile to overwrite.
            _remoteFiles.Add(remoteFile.URL, remoteFile);
        }

        public static void ReplaceRemoteFile(RemoteFile remoteFile)
        {
            _remoteFiles[remoteFile.URL] = remoteFile;
        }

        public static RemoteFile FindRemoteFile(string url)
        {
            RemoteFile remoteFile = null;

            if (_remoteFiles.ContainsKey(url))
            {
                remoteFile = _remoteFiles[url];
            }

            return remoteFile;
        }

        // provides a common function for validating remote files
        // Used by several presentation features:
        // 1) rss data feed content item
        // 2) html widget content items
        // 3) audio alert items
        
        public static bool ValidateRemoteFile(string url, out string fileName, out string sha1, out int fileLength)
        {
            fileName = "";
            sha1 = "";
            // Stays -1 when no Content-Length header comes back.
            fileLength = -1;

            // send head request to determine if we have a valid url
            HTTPGet httpGet = new HTTPGet();
            // Ten seconds, assuming HTTPGet counts its timeout in milliseconds like the .NET
            // request classes.
            httpGet.Timeout = 10000;
            httpGet.HeadRequest(url);

            // Redirects and every non-200 status count as invalid.
            if (httpGet.StatusCode != 200)
            {
                return false;
            }

            // parse the headers to ensure the remote server supports ranges, which is true if the following is true:
            // 1) the Accept-Ranges header is present with a value of "bytes"
            // 2) the Content-Length header is present with a value greater than 0
            string[] headers = httpGet.Headers.Split('|');
            char[] separator = { ':' };
            bool serverSupportsRangeHeaders = false;
            foreach (string header in headers)
            {
                string[] keyValuePair = header.Split(separator);
                // Names and values are matched exactly, so different casing or a space after the
                // colon will not match.
                if (keyValuePair[0] == "Accept-Ranges")
                {
                    if (keyValuePair[1] == "bytes")
                    {
                        serverSupportsRangeHeaders = true;
                    }
                }
                else if (keyValuePair[0] == "Content-Length")
                {
                    // Lengths above Int32.MaxValue cause an overflow exception.
                    fileLength = System.Convert.ToInt32(keyValuePair[1]);
                }
            }

            // if either range headers are not supported or content length is missing or 0 don't consider this file valid
            // and return false
            if (serverSupportsRangeHeaders == false || fileLength <= 0)
            {
                return false;
            }

            // determine range of bytes to retrieve
            // if the file length <=65536, retrieve all bytes
            // if the file length >65536, retrieve the first 32K and the last 32K
            byte[] checkArray = null;
            // 65536 is the point where the whole file fits in the two 32K halves; larger files are
            // sampled.
            if (fileLength <= 65536)
            {
                checkArray = new byte[fileLength];

                // make the request
                httpGet.RangeRequest(url, 0, fileLength - 1);

                // copy content bytes to our array
                Array.Copy(httpGet.ResponseBuffer, checkArray, fileLength);
            }
            else
            {
                // otherwise, retrieve the first and last 32K bytes
                string fileLengthString = fileLength.ToString("D");
                // This array is replaced on the next line; the ASCII digits of the length are what
                // get hashed.
                byte[] fileLengthArray = new byte[fileLengthString.Length + 1];
                fileLengthArray = new ASCIIEncoding().GetBytes(fileLengthString);
                // Layout: first 32768 bytes, last 32768 bytes, then the length digits, e.g. a
                // 100000-byte file ends with "100000".
                checkArray = new byte[65536 + fileLengthArray.Length];

                // request the first 32K bytes
                httpGet.RangeRequest(url, 0, 32767);
                Array.Copy(httpGet.ResponseBuffer, 0, checkArray, 0, 32768);

                // request the last 32K bytes
                httpGet.RangeRequest(url, fileLength - 32768, fileLength);
                Array.Copy(httpGet.ResponseBuffer, 0, checkArray, 32768, 32768);

                // copy the file length string
                Array.Copy(fileLengthArray, 0, checkArray, 65536, fileLengthArray.Length);
            }

            // compute SHA1 hash for the array
            string @string = "";
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
            // Gives upper-case hex, with the dashes removed next.
            @string = BitConverter.ToString(sha.ComputeHash(checkArray));
            @string = @string.Replace("-", "");
            sha1 = @string;

            // extract the filename
            fileName = url;
            // Keeps the text after the last '/' or '\\'. A backslash later in the URL wins.
            int lastIndex = url.LastIndexOf('/');
            if (lastIndex >= 0)
            {
                fileName = url.Remove(0, lastIndex + 1);
            }
            lastIndex = url.LastIndexOf('\\');
            if (lastIndex >= 0)
            {
                fileName = url.Remove(0, lastIndex + 1);
            }

            return true;
        }
    }
}
