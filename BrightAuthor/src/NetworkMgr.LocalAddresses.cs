using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace BrightAuthor
{
    public partial class NetworkMgr
    {
        /// <summary>
        /// Joins a proxy address ("http://proxy.example", or a bare host taken as http) and its
        /// port into one URI string.
        /// </summary>
        public static string GetUriString(string address, string port)
        {
            if (!string.IsNullOrEmpty(address) && !address.Contains("://")) address = "http://" + address;
            return string.IsNullOrEmpty(port) ? address : address + ":" + port;
        }

        /// <summary>
        /// Lets requests to a player on the local network go around the configured proxy.
        /// </summary>
        public static void AddLocalAddresstoProxyBypassList(string ipAddress)
        {
            WebProxy proxy = WebRequest.DefaultWebProxy as WebProxy;
            if (proxy == null || string.IsNullOrEmpty(ipAddress))
            {
                return;
            }

            string entry = Regex.Escape(ipAddress);
            if (!proxy.BypassList.Contains(entry))
            {
                proxy.BypassList = proxy.BypassList.Concat(new[] { entry }).ToArray();
            }
        }
    }
}
