/*
 * Fetches web pages as text over HttpWebRequest. HttpGet sends a GET through the first GetResponse
 * helper and decodes the body. HttpPost first requests the target with redirects disabled through
 * the second helper and, only when that answers 302, posts the form body to the redirect target.
 * Both helpers change process-wide ServicePointManager settings before each request, return null
 * on any exception or for a status other than 200 or 302, and leave closing the response to the
 * caller. The GZIP object steers whether gzip is requested and records the Content-Encoding seen,
 * and HttpUrlEncode builds the posted form values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.IO.Compression;

namespace PelsaVia
{
    public class HTTP
    {
        /// <summary>
        /// Returns an open response only for status 200 or 302, and the caller must close it. A
        /// null or empty url gives null, as does any exception, including the one HttpWebRequest
        /// raises for an error status.
        /// </summary>
        private static HttpWebResponse GetResponse(
            String url,
            int timeout,
            String UserAgent,
            CookieContainer cookie)
        {
            HttpWebResponse response;
            if (!String.IsNullOrEmpty(url))
            {
                try
                {
                    // These settings are process-wide, so each call also changes them for every
                    // other request in the process.
                    ServicePointManager.DefaultConnectionLimit = 1000;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                           SecurityProtocolType.Tls11 |
                                                           SecurityProtocolType.Tls12;

                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    request.Timeout = timeout;
                    // The same timeout in milliseconds bounds both getting the response and each
                    // read or write on its stream.
                    request.ReadWriteTimeout = request.Timeout;
                    request.UserAgent = UserAgent;
                    // Asks for gzip or deflate and unpacks whichever the reply uses.
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    // Sharing one container across calls lets cookies set by a reply be sent on
                    // later requests.
                    if (cookie != null)
                        request.CookieContainer = cookie;
                    // Redirect following is left at its default of on, so a 302 is usually
                    // followed and the status of the final reply is what gets checked.
                    response = request.GetResponse() as HttpWebResponse;
                } catch { response = null; }
                if (response != null)
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK://200
                        case HttpStatusCode.Found://302
                            return response;
                    }
                    // A reply with any other status is closed here so its connection is released
                    // before null is returned.
                    response.Close();
                }

            }

            return null;
        }
        /// <summary>
        /// Works like the GET helper but also sets the referer, asks for gzip only when Gzi
        /// accepts it, and does not follow a redirect, so a 302 reaches the caller. Every
        /// exception is swallowed and null is returned.
        /// </summary>
        private static HttpWebResponse GetResponse(
           String referer,
           IDictionary<string, string> parameters,
           int timeout,
           String UserAgent,
           CookieContainer cookie,
           String url,
           GZIP Gzi,
           byte flag)
        {
            if (!String.IsNullOrEmpty(url))
            {
                try
                {

                    ServicePointManager.DefaultConnectionLimit = 1000;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                           SecurityProtocolType.Tls11 |
                                                           SecurityProtocolType.Tls12;

                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    request.Timeout = timeout;
                    request.ReadWriteTimeout = request.Timeout;
                    request.Referer = referer;
                    request.UserAgent = UserAgent;
                    request.AllowAutoRedirect = false;
                    // No AutomaticDecompression is set on this request, so a gzip body reaches the
                    // caller still compressed.
                    if (Gzi != null && true == Gzi.AcceptGZIP)
                        request.Headers.Set("Accept-Encoding", "gzip");

                    if (cookie != null)
                        request.CookieContainer = cookie;

                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                    if (response != null)
                    {
                        switch (response.StatusCode)
                        {
                            case HttpStatusCode.OK://200
                            case HttpStatusCode.Found://302
                                // Gzi.gzip is set only when gzip was asked for and the reply says
                                // gzip. Otherwise it keeps whatever value it had.
                                if (Gzi != null && true == Gzi.AcceptGZIP && response.Headers["Content-Encoding"] == "gzip")
                                    Gzi.gzip = response.Headers["Content-Encoding"];
                                return response;
                        }
                        response.Close();
                    }
                }
                catch { }
            }
            return null;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string HttpUrlEncode(String str)
        {
            // Every UTF-8 byte is escaped as a percent sign and two lowercase hex digits, letters
            // and digits included. For example, "a é" gives %61%20%c3%a9, and a null str makes
            // GetBytes throw.
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + byStr[i].ToString("x2"));
            }

            return (sb.ToString());

        }
        //Post
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string HttpPost(
            String PostUrl
            , IDictionary<string, string> Parameters
            , System.Text.Encoding encoding
            , String Refer
            , String Host
            , String UserAgent
            , int TimeOut
            , GZIP Gzi
            , CookieContainer Cookie
             )
        {
            HttpWebResponse response = null;
            string PostData = string.Empty;

            // Keys are joined unescaped while values go through HttpUrlEncode. For a=1 and b=x the
            // body becomes a=%31&b=%78.
            foreach (var item in Parameters)
            {
                if (PostData.Length > 0)
                    PostData += "&";
                PostData += item.Key + "=" + HttpUrlEncode(item.Value);

            }
            // The body is measured in bytes so that ContentLength matches exactly what is written
            // to the request stream.
            byte[] PostDataBytes = System.Text.Encoding.UTF8.GetBytes(PostData);
            HttpWebRequest request;
            // This first request carries no body and does not follow redirects. Its reply only
            // decides whether the POST is made and where it goes.
            response = GetResponse(Refer, Parameters, TimeOut, UserAgent, Cookie, PostUrl, Gzi, 0);
            if (response != null)
                try
                {
                    // Only a 302 leads to the POST. A 200 or any other status falls through to the
                    // finally block, and null is returned.
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.Found:

                            // A relative Location is taken against the address that answered.
                            String getUrl = new Uri(response.ResponseUri, response.Headers[HttpResponseHeader.Location]).ToString();

                            // The POST goes to the redirect target with the same timeout, referer,
                            // agent, cookies and gzip choice as the first request.
                            request = WebRequest.Create(getUrl) as HttpWebRequest;
                            request.Timeout = TimeOut;
                            request.ReadWriteTimeout = request.Timeout;
                            request.Referer = Refer;
                            request.UserAgent = UserAgent;
                            if (Gzi != null && true == Gzi.AcceptGZIP)
                                request.Headers.Set("Accept-Encoding", "gzip");

                            if (Cookie != null)
                                request.CookieContainer = Cookie;
                            //POST	
                            request.Method = "POST";
                            request.ContentType = "application/x-www-form-urlencoded";
                            // ContentLength has to be set before GetRequestStream so the declared
                            // length matches PostDataBytes.
                            request.ContentLength = PostDataBytes.Length;
                            if (Host != null)
                                request.Host = Host;

                            Stream responseStream = null;
                            try
                            {
                                // A failure while writing the body or getting the reply is
                                // swallowed, which leaves responseStream null so the method ends
                                // with null.
                                using (Stream requestStream = request.GetRequestStream())
                                {
                                    requestStream.Write(PostDataBytes, 0, PostDataBytes.Length);
                                }
                                responseStream = request.GetResponse().GetResponseStream();
                            }
                            catch { }
                            if (responseStream != null)
                                using (responseStream)
                                {
                                    StreamReader sr = null;
                                    // isGzip and ms live outside the branch so the cleanup after
                                    // reading knows whether a memory stream has to be closed.
                                    bool isGzip = false;
                                    MemoryStream ms = null;
                                    if (Gzi != null)
                                    {
                                        // This request has no automatic decompression, so the
                                        // headers of the POST reply decide whether the body must
                                        // be unpacked here.
                                        HttpWebResponse postResponse = request.GetResponse() as HttpWebResponse;

                                        isGzip = false;
                                        if (true == Gzi.AcceptGZIP && string.Equals(postResponse.Headers["Content-Encoding"], "gzip"))
                                        {
                                            Gzi.gzip = postResponse.Headers["Content-Encoding"];
                                            isGzip = true;
                                        }
                                        if (true == isGzip)
                                        {
                                            // leaveOpen is true so that closing the gzip stream
                                            // leaves responseStream open; the surrounding using
                                            // block disposes it. The whole body is decompressed
                                            // into memory before it is decoded.
                                            GZipStream deGZipStream = new GZipStream(responseStream, CompressionMode.Decompress, true);
                                            ms = new MemoryStream();
                                            int data = 0;
                                            // ReadByte returns -1 at the end of the decompressed
                                            // data, which ends the copy.
                                            while ((data = deGZipStream.ReadByte()) != -1)
                                                ms.WriteByte((byte)data);
                                            deGZipStream.Close();
                                            ms.Flush();
                                            // Rewinding is needed so the reader starts at the
                                            // first decompressed byte and not at the end of the
                                            // buffer.
                                            ms.Position = 0;
                                            sr = new StreamReader(ms, encoding);
                                        }
                                        else
                                        {
                                            sr = new StreamReader(responseStream, encoding);
                                        }


                                    }
                                    else
                                        sr = new StreamReader(responseStream, encoding);

                                    String text = sr.ReadToEnd();
                                    if (Gzi != null)
                                    {
                                        sr.Close();
                                        if (true == isGzip)
                                            ms.Close();
                                    }
                                    return text;
                                }
                            break;
                    }
                }
                finally
                {
                    // Whichever path returns, this closes the first reply obtained from
                    // GetResponse and then forces a garbage collection.
                    response.Close();
                    GC.Collect();

                }
            return null;
        }
        //Get
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String HttpGet(String GetUrl, Encoding encoding, String UserAgent, int TimeOut, GZIP Gzi, CookieContainer Cookie)
        {
            // Redirects are followed inside the helper, so the text comes from the final reply. A
            // null from the helper means null here.
            HttpWebResponse response = GetResponse(GetUrl,
                          TimeOut,
                          UserAgent,
                          Cookie);
            if (response != null)
            {
                Stream zin = null;
                //使用Gzip
                try
                {
                    // Only status 200 is read. A 302 passed back by the helper falls through and
                    // gives null.
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            // A gzip or deflate reply arrives already unpacked by the request; the
                            // text is decoded using the given encoding.
                            if (Gzi != null && true == Gzi.AcceptGZIP && string.Equals(response.Headers["Content-Encoding"], "gzip"))
                                zin = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress);
                            else
                                zin = response.GetResponseStream();
                            using (StreamReader reader = new StreamReader(zin, encoding))
                            {
                                return reader.ReadToEnd();
                            }
                    }
                }
                finally
                {
                    // This cleanup runs on every path, including an exception while reading.
                    // Errors from closing or disposing the response are swallowed so they do not
                    // replace the result.
                    if (zin != null)
                        zin.Dispose();
                    try { response.Close(); } catch { }
                    try
                    {
                        response.Dispose();
                    }
                    catch { }
                    GC.Collect();
                }
            }
            return null;
        }
    }
}
