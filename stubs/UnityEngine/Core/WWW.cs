// Stand-in for UnityEngine.WWW and WWWForm (Unity engine): an HTTP request started on
// construction (a GET, or a POST when there is data) that a coroutine yields on until isDone; see
// StandIn/WebRequests.cs for where requests go.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        /// <summary>The fields URL-encoded ("a=1&amp;b=x+y").</summary>
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebRequests.Escape(f.Key) + "=" + WebRequests.Escape(f.Value)))); }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<WebResponse> task;

        public WWW(string url) : this(url, null, new Dictionary<string, string>())
        {
        }

        /// <summary>
        /// Sends no request headers in this stub, unlike Unity, which passes the form's headers,
        /// such as a Content-Type of application/x-www-form-urlencoded for a form with only fields.
        /// </summary>
        public WWW(string url, WWWForm form) : this(url, form.data, new Dictionary<string, string>())
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = WebRequests.Send(postData == null ? "GET" : "POST", url, postData, headers ?? new Dictionary<string, string>(), 0);
        }

        public string url { get; }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        private WebResponse Response
        {
            get { return isDone ? task.Result : null; }
        }

        /// <summary>Null on success; the transport error or "404 Not Found" style text
        /// otherwise.</summary>
        public string error
        {
            get
            {
                string e = Response?.error;
                return e != null && e.StartsWith("HTTP/1.1 ") ? e.Substring(9) : e;
            }
        }

        public byte[] bytes
        {
            get { return Response?.body ?? new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public int bytesDownloaded
        {
            get { return bytes.Length; }
        }

        public static string EscapeURL(string s)
        {
            return WebRequests.Escape(s);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Dispose aborts an unfinished request and
        /// frees its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
