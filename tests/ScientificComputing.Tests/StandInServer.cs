using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ScientificComputing.Tests
{
    /// <summary>
    /// Starts the POSPac Cloud stand-in (stubs/POSPacCloud) on a free loopback port, and a copy of the
    /// uploader whose POSPacURL setting points at it.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly Process _server;
        public string Url { get; }
        public string DataRoot { get; }
        public string Uploader { get; }

        public StandInServer()
        {
            Url = FreeLoopbackUrl();
            DataRoot = ProgramRunner.NewTempFolder();

            var startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(ProgramRunner.OutputOf("stubs/POSPacCloud"), "POSPacCloud.StandIn.dll"), "--urls", Url, "--DataRoot", DataRoot })
                startInfo.ArgumentList.Add(arg);
            _server = Process.Start(startInfo);
            _server.OutputDataReceived += (s, e) => { };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            Uploader = CopyUploader(Url);

            for (int i = 0; i < 100 && Token() == null; i++)
                Thread.Sleep(200);
        }

        /// <summary>An address on a loopback port that nothing listens on.</summary>
        public static string FreeLoopbackUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>A copy of the uploader whose POSPacURL setting is the given address.</summary>
        public static string CopyUploader(string url)
        {
            string uploaderFolder = ProgramRunner.NewTempFolder();
            string output = ProgramRunner.OutputOf("004_POSPacUploader");
            foreach (string file in Directory.GetFiles(output, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(uploaderFolder, Path.GetRelativePath(output, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string config = Path.Combine(uploaderFolder, "POSPacCloud.dll.config");
            File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config), "key=\"POSPacURL\" value=\"[^\"]*\"", "key=\"POSPacURL\" value=\"" + url + "\""));
            return Path.Combine(uploaderFolder, "POSPacCloud.dll");
        }

        public string Token()
        {
            try
            {
                var answer = Send(HttpMethod.Post, "/api/auth/token", "{\"client_id\":\"test\",\"client_secret\":\"test\"}", null);
                return (string)answer?["access_token"];
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public JObject Send(HttpMethod method, string path, string json, string token)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, Url + path))
            {
                if (json != null)
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                if (token != null)
                    request.Headers.Add("Authorization", "Bearer " + token);
                string body = client.Send(request).Content.ReadAsStringAsync().Result;
                return body.StartsWith("{") ? JObject.Parse(body) : null;
            }
        }

        public JObject Get(string path) => Send(HttpMethod.Get, path, null, Token());

        public void Dispose()
        {
            _server.Kill(true);
            _server.Dispose();
        }
    }
}
