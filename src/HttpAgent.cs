/*
 * Sends a dictionary of fields to an address and returns the reply decoded as GBK text. Get and
 * Post both go through UploadValues, which differ only in how the fields travel.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace Octopus.Plugin.OfficialExport2Web
{
    static class HttpAgent
    {
        internal static string Get(Dictionary<string, string> data, string address)
        {
            return UploadValues(data, address, "GET");
        }

        internal static string Post(Dictionary<string, string> data, string address)
        {
            return UploadValues(data, address, "POST");
        }

        private static string UploadValues(Dictionary<string, string> data, string address, string method)
        {
            // Missing data or address returns an empty string with no request, the same result as
            // an empty reply.
            if (data == null || data.Count == 0 || string.IsNullOrEmpty(address))
                return "";

            NameValueCollection nvc = new NameValueCollection();
            foreach (var item in data)
            {
                nvc[item.Key] = item.Value;
            }

            using (WebClient wc = new WebClient())
            {
                // GET sends the fields in the query string through DownloadData; POST sends nvc as
                // a form body through UploadValues.
                if (method == "GET")
                {
                    // QueryString is appended to the address as it is, so each key and value is encoded here.
                    foreach (var item in data)
                    {
                        wc.QueryString[WebUtility.UrlEncode(item.Key)] = WebUtility.UrlEncode(item.Value);
                    }
                }
                byte[] reply = method == "GET" ? wc.DownloadData(address) : wc.UploadValues(address, method, nvc);
                // The reply bytes are decoded as GBK whatever charset the server declares.
                return Encoding.GetEncoding("GBK").GetString(reply);
            }

        }
    }
}
