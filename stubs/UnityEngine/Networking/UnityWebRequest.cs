// Stand-in for UnityEngine.Networking.UnityWebRequest and its handlers, form sections and
// UnityWebRequestMultimedia (Unity engine): an HTTP request sent by SendWebRequest, which a
// coroutine yields on until it is done; see StandIn/WebRequests.cs for where requests go.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(received); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    /// <summary>Turns the downloaded file into a clip (blank: the sound is not decoded).</summary>
    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        internal string clipName;

        public static AudioClip GetContent(UnityWebRequest www)
        {
            DownloadHandlerAudioClip handler = (DownloadHandlerAudioClip)www.downloadHandler;
            if (www.result != UnityWebRequest.Result.Success)
            {
                return null;
            }
            return new AudioClip { name = handler.clipName };
        }
    }

    public class UploadHandler
    {
        internal byte[] payload;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            payload = data;
        }
    }

    public interface IMultipartFormSection
    {
        string sectionName { get; }

        byte[] sectionData { get; }

        string fileName { get; }

        string contentType { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public MultipartFormDataSection(string name, string data)
        {
            sectionName = name;
            sectionData = Encoding.UTF8.GetBytes(data);
        }

        public string sectionName { get; }

        public byte[] sectionData { get; }

        public string fileName
        {
            get { return null; }
        }

        public string contentType
        {
            get { return null; }
        }
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public MultipartFormFileSection(string name, byte[] data, string fileName, string contentType)
        {
            sectionName = name;
            sectionData = data;
            this.fileName = fileName;
            this.contentType = contentType;
        }

        public string sectionName { get; }

        public byte[] sectionData { get; }

        public string fileName { get; }

        public string contentType { get; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(Func<bool> isDone) : base(isDone)
        {
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private Task<WebResponse> task;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        internal string url { get; set; }

        internal string method { get; set; }

        public int timeout { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        /// <summary>A multipart/form-data POST of the sections.</summary>
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            string boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (IMultipartFormSection section in multipartFormSections)
            {
                string head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + section.sectionName + "\""
                    + (section.fileName != null ? "; filename=\"" + section.fileName + "\"" : "") + "\r\n"
                    + (section.contentType != null ? "Content-Type: " + section.contentType + "\r\n" : "") + "\r\n";
                body.Write(Encoding.UTF8.GetBytes(head));
                body.Write(section.sectionData);
                body.Write(Encoding.UTF8.GetBytes("\r\n"));
            }
            body.Write(Encoding.UTF8.GetBytes("--" + boundary + "--\r\n"));
            UnityWebRequest request = new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(body.ToArray()),
                downloadHandler = new DownloadHandlerBuffer()
            };
            request.SetRequestHeader("Content-Type", "multipart/form-data; boundary=" + boundary);
            return request;
        }

        public static string EscapeURL(string s)
        {
            return WebRequests.Escape(s);
        }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        /// <summary>
        /// Sending again starts a new request in this stub, unlike Unity, which throws an
        /// InvalidOperationException when a request that was already sent is sent again.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = WebRequests.Send(method, url, uploadHandler?.payload, headers, timeout);
            return new UnityWebRequestAsyncOperation(() => Response != null);
        }

        /// <summary>The answer once it has come; it is handed to the download handler.</summary>
        private WebResponse Response
        {
            get
            {
                if (task == null || !task.IsCompleted)
                {
                    return null;
                }
                if (downloadHandler != null && downloadHandler.received.Length == 0)
                {
                    downloadHandler.received = task.Result.body;
                }
                return task.Result;
            }
        }

        public Result result
        {
            get
            {
                WebResponse r = Response;
                return r == null ? Result.InProgress : r.error == null ? Result.Success : r.code > 0 ? Result.ProtocolError : Result.ConnectionError;
            }
        }

        public string error
        {
            get { return Response?.error; }
        }

        public long responseCode
        {
            get { return Response?.code ?? 0; }
        }

        /// <summary>
        /// Stays 0 until the whole answer has arrived in this stub, unlike Unity, where the count
        /// grows as the download runs.
        /// </summary>
        public ulong downloadedBytes
        {
            get { return (ulong)(Response?.body.Length ?? 0); }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Dispose aborts the request and releases
        /// its upload and download handlers.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAudioClip { clipName = Path.GetFileNameWithoutExtension(uri) } };
        }
    }
}
