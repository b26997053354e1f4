using System;
using System.IO;
using System.Text.Json;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// The signed-in user's session: who, on which server, with which token. It is kept in a small
    /// file in the data folder, so it survives a restart of the app.
    /// </summary>
    public class UserSession
    {
        private const string FileName = "session.json";

        public string ServerUrl { get; set; }
        public string UserName { get; set; }
        public string EmployeeName { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// The demo account's date while the session is a try-me session; null otherwise.
        /// </summary>
        public DateTime? TryMeDate { get; set; }

        /// <summary>
        /// True once a sync has filled the local database for this session.
        /// </summary>
        public bool IsInitialized { get; set; }

        #region Persistence

        /// <summary>
        /// The session saved in the folder, or null when there is none.
        /// </summary>
        public static UserSession Load(string folder)
        {
            var path = Path.Combine(folder, FileName);
            return File.Exists(path) ? JsonSerializer.Deserialize<UserSession>(File.ReadAllText(path)) : null;
        }

        public void Save(string folder)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, FileName), JsonSerializer.Serialize(this));
        }

        public static void Delete(string folder)
        {
            File.Delete(Path.Combine(folder, FileName));
        }

        #endregion
    }
}
