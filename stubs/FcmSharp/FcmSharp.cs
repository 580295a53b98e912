// Replacement for the FcmSharp package (not served here), with only the types and members that the
// receiving service calls. Each message is posted as JSON, one POST per device token, to
//   <FCMSHARP_SEND_URL>/v1/projects/<project_id>/messages:send
// where the environment variable FCMSHARP_SEND_URL (for example http://127.0.0.1:18443) points at
// the push-server stand-in. The answer's "name" becomes the response Name; a failed post leaves it
// empty. Sign-in with the service account is not done.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FcmSharp.Requests;
using FcmSharp.Responses;
using FcmSharp.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FcmSharp.Settings
{
    public class FcmClientSettings
    {
        public FcmClientSettings(string project, string credentials)
        {
            Project = project;
            Credentials = credentials;
        }

        public string Project { get; }

        public string Credentials { get; }
    }
}

namespace FcmSharp.Requests
{
    public class Message
    {
        [JsonProperty("token", NullValueHandling = NullValueHandling.Ignore)]
        public string Token { get; set; }

        [JsonProperty("data")]
        public Dictionary<string, string> Data { get; set; }

        [JsonProperty("apns")]
        public ApnsConfig ApnsConfig { get; set; }
    }

    public class ApnsConfig
    {
        [JsonProperty("payload")]
        public ApnsConfigPayload Payload { get; set; }
    }

    public class ApnsConfigPayload
    {
        [JsonProperty("aps")]
        public Aps Aps { get; set; }
    }

    public class Aps
    {
        [JsonProperty("alert")]
        public ApsAlert Alert { get; set; }

        [JsonIgnore]
        public bool ContentAvailable { get; set; }

        [JsonIgnore]
        public bool MutableContent { get; set; }

        [JsonProperty("content-available")]
        private int ContentAvailableFlag => ContentAvailable ? 1 : 0;

        [JsonProperty("mutable-content")]
        private int MutableContentFlag => MutableContent ? 1 : 0;
    }

    public class ApsAlert
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }
    }
}

namespace FcmSharp.Responses
{
    public class FcmMessageResponse
    {
        public string Name { get; set; }
    }

    public class FcmMulticastMessageResponse
    {
        public FcmMessageResponse[] Responses { get; set; }
    }
}

namespace FcmSharp
{
    public class FcmClient : IDisposable
    {
        private readonly HttpClient _http = new HttpClient();

        public FcmClient(FcmClientSettings settings)
        {
            Settings = settings;
        }

        public FcmClientSettings Settings { get; }

        /// <summary>Posts one message; returns the message name, or null when the server refuses it.</summary>
        public async Task<string> SendAsync(Message message, bool dryRun, CancellationToken cancellationToken)
        {
            string url = (Environment.GetEnvironmentVariable("FCMSHARP_SEND_URL") ?? string.Empty).TrimEnd('/')
                + "/v1/projects/" + Settings.Project + "/messages:send";
            string body = JsonConvert.SerializeObject(new { validate_only = dryRun, message });
            using (HttpResponseMessage response = await _http.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"), cancellationToken))
            {
                string text = await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode ? (string)JObject.Parse(text)["name"] : null;
            }
        }

        public void Dispose()
        {
            _http.Dispose();
        }
    }

    public static class FcmClientExtensions
    {
        /// <summary>Sends the message to every token, one after the other.</summary>
        public static async Task<FcmMulticastMessageResponse> SendMulticastMessage(this FcmClient client, string[] registrationTokens, Message message, bool dryRun, CancellationToken cancellationToken)
        {
            var responses = new List<FcmMessageResponse>();
            foreach (string token in registrationTokens)
            {
                string name = null;
                try
                {
                    name = await client.SendAsync(new Message { Token = token, Data = message.Data, ApnsConfig = message.ApnsConfig }, dryRun, cancellationToken).ConfigureAwait(false);
                }
                catch (HttpRequestException)
                {
                }
                responses.Add(new FcmMessageResponse { Name = name });
            }
            return new FcmMulticastMessageResponse { Responses = responses.ToArray() };
        }
    }
}
