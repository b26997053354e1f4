// Stand-in of the TimeTracker server: the accounts, sign-in and sync, kept in memory and, when given a state file, in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace TimeTrackerServer
{
    /// <summary>
    /// The server's data, loaded from the seed file and changed in memory: sign-in, password change
    /// and sync (apply the app's changes, answer with the employee's data). Each call returns an
    /// HTTP status and a JSON body. With a state file, the sessions, passwords, confirmations and
    /// rows are loaded from it when it exists and written back after each change.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// The tables the employee's reported rows live in.
        /// </summary>
        public static readonly string[] StoredTables =
            { "TimePersDiaryClocking", "TimePersDiaryResult", "TimeRegNotes", "HolidayRequest", "ProjectTransaction", "WorkOrderCoding" };

        private readonly object _lock = new object();
        private readonly Dictionary<string, List<JsonObject>> _lists = new Dictionary<string, List<JsonObject>>();
        private readonly List<Account> _accounts;
        private readonly Dictionary<string, Account> _sessions = new Dictionary<string, Account>();
        private readonly string _statePath;

        public Store(string seedPath, string statePath = null)
        {
            _statePath = statePath;
            var seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
            foreach (var list in seed["lists"].AsObject())
            {
                _lists[list.Key] = list.Value.AsArray().Select((r, i) => { var row = r.DeepClone().AsObject(); row["RowId"] = i + 1; return row; }).ToList();
            }
            _accounts = seed["accounts"].AsArray().Select(a => Account.FromSeed(a.AsObject(), StoredTables)).ToList();
            if (File.Exists(_statePath ?? ""))
            {
                LoadState(JsonNode.Parse(File.ReadAllText(_statePath)).AsObject());
            }
        }

        public (int Status, JsonObject Body) Login(JsonObject request)
        {
            lock (_lock)
            {
                var account = Find((string)request["user"], (string)request["password"]);
                if (account == null)
                {
                    return (401, Message("Wrong user name or password."));
                }
                var token = Guid.NewGuid().ToString("N");
                _sessions[token] = account;
                SaveState();
                var body = new JsonObject { ["token"] = token, ["name"] = account.Name, ["mustChangePassword"] = account.MustChangePassword };
                if (account.MustChangePassword)
                {
                    body["message"] = "Your password has expired. Please choose a new one.";
                }
                if (account.DemoDate.HasValue)
                {
                    body["demoDate"] = account.DemoDate.Value.ToString("yyyy-MM-dd");
                }
                return (200, body);
            }
        }

        public (int Status, JsonObject Body) ChangePassword(JsonObject request)
        {
            lock (_lock)
            {
                var account = Find((string)request["user"], (string)request["oldPassword"]);
                var newPassword = (string)request["newPassword"];
                if (account == null)
                {
                    return (401, Message("Wrong user name or password."));
                }
                if (string.IsNullOrEmpty(newPassword) || newPassword == account.Password)
                {
                    return (400, Message("The new password must not be empty or the same as the old one."));
                }
                account.Password = newPassword;
                account.MustChangePassword = false;
                SaveState();
                return (200, Message("The password was changed."));
            }
        }

        /// <summary>
        /// Applies the app's changes (schedule confirmations first) and returns the employee's data
        /// with the refused changes and their reasons.
        /// </summary>
        public (int Status, JsonObject Body) Sync(JsonObject request)
        {
            lock (_lock)
            {
                if (!_sessions.TryGetValue((string)request["token"] ?? "", out var account))
                {
                    return (401, Message("The session has expired. Please sign in again."));
                }
                if (account.MustChangePassword)
                {
                    return (403, Message("The password must be changed before data can be synced."));
                }
                var errors = new JsonArray();
                var changes = (request["changes"]?.AsArray() ?? new JsonArray()).Select(c => c.AsObject()).OrderBy(c => (string)c["table"] != "EmpDailySchedule");
                foreach (var change in changes)
                {
                    var error = Apply(account, (string)change["table"], (long)change["rowId"], (string)change["operation"], change["values"].AsObject());
                    if (error != null)
                    {
                        errors.Add(new JsonObject { ["table"] = (string)change["table"], ["rowId"] = (long)change["rowId"], ["message"] = error });
                    }
                }
                SaveState();
                return (200, new JsonObject { ["tables"] = new EmployeeData(account, _lists).Build(), ["errors"] = errors });
            }
        }

        /// <summary>
        /// Applies one change; returns the reason when it is refused. A modification of an unknown
        /// row adds it (a change refused earlier and sent again).
        /// </summary>
        private string Apply(Account account, string table, long rowId, string operation, JsonObject values)
        {
            var editable = ((string)account.Parameters["EditableRowTypes"] ?? "").Split(',').Select(s => s.Trim());
            if (!editable.Contains(table) || (table != "EmpDailySchedule" && !StoredTables.Contains(table)))
            {
                return $"Rows of type {table} cannot be edited.";
            }
            // A created row's RowId is only the phone's own number for it, never a calculated result's.
            if (operation != "Created" && rowId >= EmployeeData.CalculatedIdBase)
            {
                return "Results of a day with clockings are calculated from its intervals and cannot be changed.";
            }
            var day = Account.Date(values, "AccountDate");
            if (day.HasValue && account.IsClosed(day.Value))
            {
                return "The day is closed.";
            }
            if (table == "EmpDailySchedule")
            {
                if (!account.IsConfirmable(day.Value))
                {
                    return "The day cannot be confirmed.";
                }
                if ((bool)values["Confirmed"]) account.ConfirmedDays.Add(day.Value); else account.ConfirmedDays.Remove(day.Value);
                return null;
            }
            if (day.HasValue && account.ConfirmedDays.Contains(day.Value))
            {
                return "The day is confirmed; unconfirm it first.";
            }
            var rows = account.Tables[table];
            var index = rows.FindIndex(r => (long)r["RowId"] == rowId);
            if (operation == "Deleted")
            {
                if (index >= 0) rows.RemoveAt(index);
                return null;
            }
            var row = values.DeepClone().AsObject();
            if (table == "HolidayRequest")
            {
                row["Status"] = (string)row["Status"] == "Cancelled" ? "Cancelled" : "Submitted";
                row["AbsenceTypeName"] = (string)_lists["AbsenceType"].FirstOrDefault(t => (string)t["AbsenceType"] == (string)row["AbsenceType"])?["Name"];
            }
            if (operation == "Modified" && index >= 0)
            {
                row["RowId"] = rowId;
                rows[index] = row;
            }
            else
            {
                row["RowId"] = rows.Select(r => (long)r["RowId"]).DefaultIfEmpty(0).Max() + 1;
                rows.Add(row);
            }
            return null;
        }

        private Account Find(string user, string password)
        {
            return _accounts.FirstOrDefault(a => string.Equals(a.User, user, StringComparison.OrdinalIgnoreCase) && a.Password == password && !string.IsNullOrEmpty(password));
        }

        /// <summary>
        /// State file → the accounts it names and the sessions of those accounts.
        /// </summary>
        private void LoadState(JsonObject state)
        {
            foreach (var saved in state["accounts"].AsObject())
            {
                var account = _accounts.First(a => a.User == saved.Key);
                account.Password = (string)saved.Value["password"];
                account.MustChangePassword = (bool)saved.Value["mustChangePassword"];
                account.ConfirmedDays = new HashSet<DateTime>(saved.Value["confirmedDays"].AsArray().Select(d => DateTime.Parse((string)d, CultureInfo.InvariantCulture)));
                account.Tables = saved.Value["tables"].AsObject().ToDictionary(t => t.Key, t => t.Value.AsArray().Select(r => r.DeepClone().AsObject()).ToList());
            }
            foreach (var session in state["sessions"].AsObject())
            {
                _sessions[session.Key] = _accounts.First(a => a.User == (string)session.Value);
            }
        }

        /// <summary>
        /// Writes the sessions and, per account, the password, confirmations and rows to the state file.
        /// </summary>
        private void SaveState()
        {
            if (_statePath == null)
            {
                return;
            }
            var accounts = new JsonObject();
            foreach (var a in _accounts)
            {
                accounts[a.User] = new JsonObject
                {
                    ["password"] = a.Password,
                    ["mustChangePassword"] = a.MustChangePassword,
                    ["confirmedDays"] = new JsonArray(a.ConfirmedDays.Select(d => (JsonNode)Account.Format(d)).ToArray()),
                    ["tables"] = new JsonObject(a.Tables.Select(t => KeyValuePair.Create(t.Key, (JsonNode)new JsonArray(t.Value.Select(r => (JsonNode)r.DeepClone()).ToArray()))))
                };
            }
            var sessions = new JsonObject(_sessions.Select(s => KeyValuePair.Create(s.Key, (JsonNode)s.Value.User)));
            File.WriteAllText(_statePath, new JsonObject { ["sessions"] = sessions, ["accounts"] = accounts }.ToJsonString());
        }

        private static JsonObject Message(string message) => new JsonObject { ["message"] = message };
    }
}
