/*
 * Sends a GET request to a URL and returns the whole response body as a string.
 */
using System.IO;
using System.Net;

namespace Utils
{
        public class ApiImos
        {
        public static string GetFromApi(string requestUrl)
        {
            // GetResponse throws a WebException for error statuses, so only successful responses
            // reach the reader.
            HttpWebResponse response = (HttpWebResponse)WebRequest.Create(requestUrl).GetResponse();
            var result = string.Empty;
            using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
            {
                result = streamReader.ReadToEnd();
            }
            return result;
            }
        }
}
