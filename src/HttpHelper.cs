/*
 * Holds HTTP client settings and a record of response details. HttpHelper keeps a cookie
 * collection and a proxy, with a separate flag saying whether to use that proxy; MyResponseInfo
 * stores the status, headers, content metadata and final URI of one response. Both are plain
 * property holders with no request logic of their own.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace common.lanvitia.net
{
    /// <summary>
    /// Http访问辅助类
    /// </summary>
    public class HttpHelper
    {
        private CookieCollection _MyCookies;
        /// <summary>
        /// Starts false; setting Proxy alone does not turn proxy use on.
        /// </summary>
        private bool _isproxy = false;
        private WebProxy _proxy;

        public CookieCollection MyCookies
        {
            get { return _MyCookies; }
            set { _MyCookies = value; }
        }

        public bool UseProxy
        {
            get { return _isproxy; }
            set { _isproxy = value; }
        }

        public WebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        public HttpHelper()
        {
        }

        /// <summary>
        /// Keeps a reference to the given collection, so cookies added to it later are seen here
        /// too.
        /// </summary>
        public HttpHelper(CookieCollection cookies)
        {
            this._MyCookies = cookies;
        }
    }

    /// <summary>
    /// Plain record of one response's metadata; every field starts at its default, so StatusCode is
    /// 0 and ResponseUri is null until set.
    /// </summary>
    public class MyResponseInfo
    {
        private HttpStatusCode _StatusCode;
        private string _StatusText;
        private WebHeaderCollection _Headers;
        private string _ContentType;
        private long _ContentLength;
        private string _ContentEncoding;
        private string _CharacterSet;
        private Uri _ResponseUri;

        public HttpStatusCode StatusCode
        {
            get { return _StatusCode; }
            set { _StatusCode = value; }
        }

        public string StatusText
        {
            get { return _StatusText; }
            set { _StatusText = value; }
        }

        public WebHeaderCollection Headers
        {
            get { return _Headers; }
            set { _Headers = value; }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set { _ContentType = value; }
        }

        public long ContentLength
        {
            get { return _ContentLength; }
            set { _ContentLength = value; }
        }

        public string ContentEncoding
        {
            get { return _ContentEncoding; }
            set { _ContentEncoding = value; }
        }

        public string CharacterSet
        {
            get { return _CharacterSet; }
            set { _CharacterSet = value; }
        }

        public Uri ResponseUri
        {
            get { return _ResponseUri; }
            set { _ResponseUri = value; }
        }
    }
}
