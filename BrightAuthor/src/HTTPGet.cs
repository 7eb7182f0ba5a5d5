/*
 * Issues one synchronous HttpWebRequest per call; every public request method funnels into Send,
 * which resets the result properties, then fills StatusCode, Headers and either ResponseBuffer or
 * a file, and the caller reads the outcome from those properties afterwards. Because results live
 * on the instance, each new request overwrites the previous one's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace BrightAuthor
{
    /// <summary>
    /// Plain HTTP GET/HEAD requests to players and web servers. A request never throws: the
    /// outcome is left in StatusCode (0 when no answer came) and ErrorMessage.
    /// </summary>
    public class HTTPGet
    {
        /// <summary>
        /// Empty means no credentials are attached to requests.
        /// </summary>
        private string _userName = string.Empty;
        private string _password = string.Empty;

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        public int StatusCode { get; private set; }
        public string ErrorMessage { get; private set; } = string.Empty;
        public string ResponseBody { get; private set; } = string.Empty;
        public byte[] ResponseBuffer { get; private set; }

        /// <summary>
        /// Response headers as "Name:Value" joined by '|'.
        /// </summary>
        public string Headers { get; private set; } = string.Empty;

        public void SetUsernamePassword(string userName, string password)
        {
            _userName = userName ?? string.Empty;
            _password = password ?? string.Empty;
        }

        public void Request(string url)
        {
            // Only a 200 or 206 answer is decoded as UTF-8 text; on failure ResponseBody stays
            // empty even when an error body sits in ResponseBuffer.
            if (Send(url, "GET", -1, -1, null))
            {
                ResponseBody = Encoding.UTF8.GetString(ResponseBuffer);
            }
        }

        public byte[] RequestToMemory(string url)
        {
            Send(url, "GET", -1, -1, null);
            return ResponseBuffer;
        }

        public void RequestToFile(string url, string filePath)
        {
            // The file is created only for 200 or 206; any other answer leaves no file and its
            // body goes to ResponseBuffer.
            Send(url, "GET", -1, -1, filePath);
        }

        public void HeadRequest(string url)
        {
            Send(url, "HEAD", -1, -1, null);
        }

        /// <summary>
        /// AddRange takes inclusive byte positions: 0 and 1023 ask for the first 1024 bytes, which
        /// a server that honours ranges answers with 206.
        /// </summary>
        public void RangeRequest(string url, long from, long to)
        {
            Send(url, "GET", from, to, null);
        }

        private bool Send(string url, string method, long rangeFrom, long rangeTo, string filePath)
        {
            StatusCode = 0;
            ErrorMessage = string.Empty;
            ResponseBody = string.Empty;
            ResponseBuffer = null;
            Headers = string.Empty;

            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Timeout = Timeout;
                request.ReadWriteTimeout = Timeout;
                if (_userName != string.Empty)
                {
                    request.Credentials = new NetworkCredential(_userName, _password);
                }
                // -1 is the no-range marker the other request methods pass.
                if (rangeFrom >= 0)
                {
                    request.AddRange(rangeFrom, rangeTo);
                }

                try
                {
                    // GetResponse throws WebException for error statuses such as 404; the filter
                    // keeps that server response so its code, headers and body are still read,
                    // while timeouts and name failures carry no response and reach the outer catch
                    // with StatusCode 0.
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e) when (e.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)e.Response;
                    ErrorMessage = e.Message;
                }

                StatusCode = (int)response.StatusCode;
                // Other 2xx codes such as 204 count as failure.
                bool success = StatusCode == 200 || StatusCode == 206;

                List<string> headers = new List<string>();
                foreach (string name in response.Headers.AllKeys)
                {
                    headers.Add(name + ":" + response.Headers[name]);
                }
                Headers = string.Join("|", headers);

                using (Stream responseStream = response.GetResponseStream())
                {
                    if (filePath != null && success)
                    {
                        using (FileStream fileStream = File.Create(filePath))
                        {
                            responseStream.CopyTo(fileStream);
                        }
                        return true;
                    }

                    MemoryStream memoryStream = new MemoryStream();
                    responseStream.CopyTo(memoryStream);
                    ResponseBuffer = memoryStream.ToArray();
                }
                return success;
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return false;
            }
            finally
            {
                // Closes the response on every path, including the early return after writing a
                // file and the exceptions.
                if (response != null)
                {
                    response.Close();
                }
            }
        }
    }
}
