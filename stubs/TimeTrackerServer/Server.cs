// Stand-in of the TimeTracker server: the HTTP + JSON front on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace TimeTrackerServer
{
    /// <summary>
    /// Serves POST /api/login, /api/changepassword and /api/sync on http://127.0.0.1:port/ with
    /// JSON bodies, over a Store loaded from the seed file (and the state file, when one is given).
    /// </summary>
    public class Server
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Store _store;

        public Server(int port, string seedPath = null, string statePath = null)
        {
            _store = new Store(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"), statePath);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            (int Status, JsonObject Body) answer;
            try
            {
                var request = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd()).AsObject();
                switch (context.Request.Url.AbsolutePath.ToLowerInvariant())
                {
                    case "/api/login": answer = _store.Login(request); break;
                    case "/api/changepassword": answer = _store.ChangePassword(request); break;
                    case "/api/sync": answer = _store.Sync(request); break;
                    default: answer = (404, new JsonObject { ["message"] = "Unknown service." }); break;
                }
            }
            catch (Exception e)
            {
                answer = (400, new JsonObject { ["message"] = e.Message });
            }
            var bytes = Encoding.UTF8.GetBytes(answer.Body.ToJsonString());
            context.Response.StatusCode = answer.Status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
