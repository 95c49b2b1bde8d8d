// Stand-in for the Unity engine's HTTP transport behind WWW and UnityWebRequest (no Unity
// counterpart as an API). Requests are real HTTP, but only to this machine: the environment
// variable UNITY_STANDIN_HOSTS ("name=127.0.0.1:port,name2=127.0.0.1:port") maps each web host
// of the game to a local port, where the request goes as plain HTTP with the original Host
// header. Any other host fails as offline, as the engine reports an unresolvable host. "file://"
// addresses read the local file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    internal sealed class WebResponse
    {
        public long code;
        public byte[] body = new byte[0];
        public string error;
    }

    internal static class WebRequests
    {
        internal const string Offline = "Cannot resolve destination host";

        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true, UseCookies = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private static Dictionary<string, string> hosts;

        private static Dictionary<string, string> Hosts
        {
            get
            {
                if (hosts == null)
                {
                    hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_STANDIN_HOSTS") ?? "").Split(','))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq > 0)
                        {
                            // An entry without '=' or with an empty name is skipped, and a name
                            // given twice keeps its last target.
                            hosts[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                        }
                    }
                }
                return hosts;
            }
        }

        /// <summary>Starts the request; the task ends with the answer or the error text.</summary>
        internal static Task<WebResponse> Send(string method, string url, byte[] body, IEnumerable<KeyValuePair<string, string>> headers, int timeoutSeconds)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return Task.FromResult(new WebResponse { error = "Malformed URL" });
            }
            if (uri.IsFile)
            {
                return Task.Run(() => File.Exists(uri.LocalPath)
                    ? new WebResponse { code = 200, body = File.ReadAllBytes(uri.LocalPath) }
                    : new WebResponse { error = "Cannot connect to destination host" });
            }
            string target;
            if (!Hosts.TryGetValue(uri.Host, out target))
            {
                // Unlike the engine, which reaches any host on the network, an unmapped host fails
                // here unless it is a loopback address; a loopback host is then reached directly
                // at its own host and port.
                if (!uri.IsLoopback)
                {
                    return Task.FromResult(new WebResponse { error = Offline });
                }
                target = uri.Authority;
            }
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), "http://" + target + uri.PathAndQuery);
            request.Headers.Host = uri.Host;
            string contentType = null;
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    contentType = header.Value;
                }
                else
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
            }
            CancellationTokenSource cancel = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource();
            return Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                    {
                        WebResponse answer = new WebResponse { code = (long)response.StatusCode, body = await response.Content.ReadAsByteArrayAsync() };
                        if (!response.IsSuccessStatusCode)
                        {
                            answer.error = "HTTP/1.1 " + answer.code + " " + response.ReasonPhrase;
                        }
                        return answer;
                    }
                }
                catch (OperationCanceledException)
                {
                    return new WebResponse { error = "Request timeout" };
                }
                catch (HttpRequestException)
                {
                    return new WebResponse { error = "Cannot connect to destination host" };
                }
            });
        }

        /// <summary>Percent-encodes as the engine does: spaces become "+".</summary>
        internal static string Escape(string s)
        {
            return WebUtility.UrlEncode(s ?? "");
        }
    }
}
