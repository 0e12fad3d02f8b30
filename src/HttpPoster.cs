using System;
using System.Collections.Generic;
using System.Net;

/// <summary>
/// Sends the application server's requests. ApiClient puts everything, its encrypted body
/// included, in the headers, so the request has no content.
/// </summary>
internal static class HttpPoster
{
    /// <summary>
    /// Sends a request to url with the given method and headers and returns the server's response;
    /// the caller reads and closes it. A failed request throws.
    /// </summary>
    public static HttpWebResponse Send(string url, string method, Dictionary<string, object> headers)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = method;
        foreach (KeyValuePair<string, object> header in headers)
        {
            request.Headers.Add(header.Key, Convert.ToString(header.Value));
        }
        request.ContentLength = 0;
        return (HttpWebResponse)request.GetResponse();
    }
}
