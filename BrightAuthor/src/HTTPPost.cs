/*
 * Builds a multipart body by hand on the request stream: each field and the file part begin with
 * the shared boundary line, file bytes are copied in fixed-size chunks with progress reported to
 * the publisher, and a closing boundary ends the body before the reply is read as text.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using BrightAuthor;

namespace FWControls
{
    /// <summary>
    /// Uploads a file to a player's web server as multipart/form-data: the name/value pairs as
    /// form fields, then the file. A reply other than 2xx throws a WebException whose message
    /// holds the status code (e.g. "(413)").
    /// </summary>
    public static class HTTPPost
    {
        /// <summary>
        /// 64 KiB: both the read buffer size and the unit of progress steps.
        /// </summary>
        private const int ChunkSize = 65536;

        public static string HttpUploadFile(string url, string filePath, string fileName, NameValueCollection nvc, string userName, string password, Publisher publisher)
        {
            // The tick count in hex makes a boundary unlikely to appear inside the file bytes.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            request.KeepAlive = true;
            // A password-protected player answers the first send with a challenge, so the body is
            // buffered to be sent again; otherwise it streams.
            if (!string.IsNullOrEmpty(userName))
            {
                request.Credentials = new NetworkCredential(userName, password);
            }
            else
            {
                // Without buffering the length is not known ahead, so the body goes out with
                // chunked transfer encoding.
                request.AllowWriteStreamBuffering = false;
                request.SendChunked = true;
            }

            using (Stream requestStream = request.GetRequestStream())
            {
                foreach (string key in nvc.Keys)
                {
                    requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                    // Field values are sent as raw UTF-8 text; the next boundary's leading CRLF
                    // ends each one.
                    byte[] field = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" + nvc[key]);
                    requestStream.Write(field, 0, field.Length);
                }

                requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                byte[] header = Encoding.UTF8.GetBytes("Content-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                requestStream.Write(header, 0, header.Length);

                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Ceiling division: a 150000-byte file gives (150000 + 65535) / 65536 = 3
                    // chunks; an empty file gives 0 and no progress call.
                    int numChunks = (int)((fileStream.Length + ChunkSize - 1) / ChunkSize);
                    byte[] buffer = new byte[ChunkSize];
                    int bytesRead;
                    int chunkNumber = 0;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        requestStream.Write(buffer, 0, bytesRead);
                        chunkNumber++;
                        if (publisher != null)
                        {
                            publisher.UpdateProgressPercentage(fileName, chunkNumber, numChunks);
                        }
                    }
                }

                // The boundary followed by "--" marks the end of the last part.
                byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                requestStream.Write(trailer, 0, trailer.Length);
            }

            // GetResponse throws here for a non-2xx reply; otherwise the whole reply body is
            // returned as a string.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
