// Stand-in for Unity's WWW: URL escaping and a real HTTP request (HttpClient), yieldable in a coroutine.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
        private static readonly HttpClient sClient = new HttpClient();

        private readonly Task<Response> mTask;

        private class Response
        {
            public string Text = "";
            public string Error;
        }

        // Sends postData in a POST.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = new ByteArrayContent(postData);
            foreach (KeyValuePair<string, string> h in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            mTask = Send(request);
        }

        private static async Task<Response> Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await sClient.SendAsync(request).ConfigureAwait(false))
                {
                    Response r = new Response();
                    r.Text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                    if (!response.IsSuccessStatusCode)
                    {
                        r.Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    return r;
                }
            }
            catch (System.Exception e)
            {
                return new Response { Error = e.Message };
            }
        }

        // The host's frames take no real time, so a coroutine waiting on a request holds the frame
        // until the answer comes (at most 5 s), as a device's frames would pass while it comes.
        internal bool WaitDone()
        {
            mTask.Wait(System.TimeSpan.FromSeconds(5));
            return mTask.IsCompleted;
        }

        // Null while running or when the request succeeded.
        public string error
        {
            get { return mTask.IsCompleted ? mTask.Result.Error : null; }
        }

        // Empty while running.
        public string text
        {
            get { return mTask.IsCompleted ? mTask.Result.Text : ""; }
        }

        // Spaces become '+'; control, non-ASCII and reserved characters become %XX of their UTF-8 bytes.
        public static string EscapeURL(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == ' ')
                {
                    sb.Append('+');
                }
                else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0)
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
                else
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+')
                {
                    bytes.Add((byte)' ');
                }
                else if (c == '%' && i + 2 < s.Length && System.Uri.IsHexDigit(s[i + 1]) && System.Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(System.Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    int n = char.IsSurrogatePair(s, i) ? 2 : 1;
                    bytes.AddRange(Encoding.UTF8.GetBytes(s.Substring(i, n)));
                    i += n - 1;
                }
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
