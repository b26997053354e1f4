/*
 * Builds each request as a JSON object, posts it through one shared client and maps the answer
 * into a SignInResult. Sign-in and password-change failures never throw to the caller: unreachable
 * servers, timeouts and unreadable answers all become a result with Succeeded false and the
 * exception's text as Message.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Weltador.Uma.Services
{
    /// <summary>
    /// Calls the server's sign-in and change-password services (JSON over HTTP).
    /// </summary>
    public static class SessionClient
    {
        /// <summary>
        /// One client serves every call; a server that takes over 20 seconds makes the call throw,
        /// and CallAsync turns that into a failed result.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        public static Task<SignInResult> LoginAsync(string serverUrl, string user, string password)
        {
            return CallAsync(serverUrl, "api/login", new JsonObject { ["user"] = user, ["password"] = password });
        }

        public static Task<SignInResult> ChangePasswordAsync(string serverUrl, string user, string oldPassword, string newPassword)
        {
            return CallAsync(serverUrl, "api/changepassword", new JsonObject { ["user"] = user, ["oldPassword"] = oldPassword, ["newPassword"] = newPassword });
        }

        private static async Task<SignInResult> CallAsync(string serverUrl, string path, JsonObject request)
        {
            try
            {
                var (ok, body) = await PostAsync(serverUrl, path, request);
                // Missing fields read as null, and a missing mustChangePassword reads as false; a
                // demo date not in year-month-day form throws, which turns even a success into a
                // failure.
                var demoDate = (string)body["demoDate"];
                return new SignInResult
                {
                    Succeeded = ok,
                    Token = (string)body["token"],
                    Message = (string)body["message"],
                    MustChangePassword = (bool?)body["mustChangePassword"] ?? false,
                    EmployeeName = (string)body["name"],
                    DemoDate = demoDate == null ? (DateTime?)null : DateTime.ParseExact(demoDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
                };
            }
            catch (Exception e)
            {
                return new SignInResult { Message = e.Message };
            }
        }

        /// <summary>
        /// Posts a JSON object to the server; returns whether it answered with success, and its JSON
        /// answer. Throws when the server cannot be reached.
        /// </summary>
        internal static async Task<(bool Ok, JsonObject Body)> PostAsync(string serverUrl, string path, JsonObject request)
        {
            var content = new StringContent(request.ToJsonString(), Encoding.UTF8, "application/json");
            // The path is resolved relative to the server address: an address ending in /uma/
            // gives /uma/api/login, while one without the trailing slash drops its last segment
            // and gives /api/login.
            using (var response = await _http.PostAsync(new Uri(new Uri(serverUrl), path), content))
            {
                var text = await response.Content.ReadAsStringAsync();
                // The body is read even on an error status, so a refusal's message reaches the
                // caller; an empty body becomes an empty object, so field reads give null.
                var body = string.IsNullOrEmpty(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
                return (response.IsSuccessStatusCode, body);
            }
        }
    }
}
