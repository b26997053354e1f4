// Stand-in of the TimeTracker server: builds the data a sync returns to the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace TimeTrackerServer
{
    /// <summary>
    /// The employee's data as a sync returns it: the stored rows plus what the server computes
    /// from them — app parameters, daily schedules, results of clocking days, time balances and
    /// absence limits.
    /// </summary>
    public class EmployeeData
    {
        /// <summary>
        /// RowIds of calculated results start here; the app cannot change those rows.
        /// </summary>
        public const long CalculatedIdBase = 1_000_000_000;

        private readonly Account _account;
        private readonly Dictionary<string, List<JsonObject>> _lists;

        public EmployeeData(Account account, Dictionary<string, List<JsonObject>> lists)
        {
            _account = account;
            _lists = lists;
        }

        public JsonObject Build()
        {
            var tables = new JsonObject();
            foreach (var list in _lists)
            {
                tables[list.Key] = Array(list.Value);
            }
            foreach (var table in _account.Tables.Where(t => t.Key != "TimePersDiaryResult"))
            {
                tables[table.Key] = Array(table.Value);
            }
            var results = _account.Tables["TimePersDiaryResult"].Concat(CalculatedResults()).ToList();
            tables["TimePersDiaryResult"] = Array(results);
            tables["AppParameter"] = Array(Parameters());
            tables["EmpDailySchedule"] = Array(Schedules());
            tables["TimeBalanceValue"] = Array(Balances(results));
            tables["AbsenceLimit"] = Array(Limits());
            return tables;
        }

        #region Computed tables

        private IEnumerable<JsonObject> Parameters()
        {
            var values = _account.Parameters.ToDictionary(p => p.Key, p => (string)p.Value);
            values["CalendarStartDate"] = _account.CalendarStart.ToString("yyyy-MM-dd");
            values["CalendarEndDate"] = _account.CalendarEnd.ToString("yyyy-MM-dd");
            return values.Select((p, i) => new JsonObject { ["RowId"] = i + 1, ["Name"] = p.Key, ["Value"] = p.Value });
        }

        /// <summary>
        /// One schedule row per working day of the calendar range.
        /// </summary>
        private IEnumerable<JsonObject> Schedules()
        {
            var id = 1;
            for (var day = _account.CalendarStart; day <= _account.CalendarEnd; day = day.AddDays(1))
            {
                var hours = _account.PlanHours(day);
                if (hours == 0)
                {
                    continue;
                }
                var confirmed = _account.ConfirmedDays.Contains(day);
                var closed = _account.IsClosed(day);
                yield return new JsonObject
                {
                    ["RowId"] = id++,
                    ["AccountDate"] = Account.Format(day),
                    ["ScheduleCode"] = "D" + hours,
                    ["PlannedHours"] = hours,
                    ["PlannedStart"] = Account.Format(day + _account.PlannedStart),
                    ["PlannedEnd"] = Account.Format(day + _account.PlannedStart + TimeSpan.FromHours(hours)),
                    ["IsManualResultsBased"] = _account.ManualResultDays.Contains(day),
                    ["DayStatus"] = closed ? "Closed" : confirmed ? "Confirmed" : "Open",
                    ["IsEditable"] = !closed,
                    ["IsConfirmable"] = _account.IsConfirmable(day),
                    ["Confirmed"] = confirmed,
                    ["SyncRequiredRes"] = Clockings(day).Any(c => c["EndTime"] == null) ? "TRUE" : "FALSE"
                };
            }
        }

        /// <summary>
        /// Results of the days not kept by manual results: the closed work intervals on the normal
        /// wage code, each absence type's intervals on its wage code. Not for a day with an open interval.
        /// </summary>
        private IEnumerable<JsonObject> CalculatedResults()
        {
            foreach (var day in _account.Tables["TimePersDiaryClocking"].Select(c => Account.Date(c, "AccountDate").Value).Distinct())
            {
                var clockings = Clockings(day).ToList();
                if (_account.ManualResultDays.Contains(day) || clockings.Any(c => c["EndTime"] == null))
                {
                    continue;
                }
                var byWageCode = clockings.Where(c => (string)c["TimeType"] != "Lunch")
                    .GroupBy(c => (string)c["TimeType"] == "Work" ? "NORM" : (string)Find("AbsenceType", "AbsenceType", (string)c["AbsenceType"])?["WageCode"]);
                var k = 0;
                foreach (var g in byWageCode.Where(g => g.Key != null))
                {
                    var wage = Find("WageCode", "WageCode", g.Key);
                    yield return new JsonObject
                    {
                        ["RowId"] = CalculatedIdBase + DateOnly.FromDateTime(day).DayNumber * 10L + k++,
                        ["AccountDate"] = Account.Format(day),
                        ["WageCode"] = g.Key,
                        ["WageName"] = (string)wage?["Name"],
                        ["WageType"] = (string)wage?["WageType"],
                        ["WageHours"] = Math.Round(g.Sum(c => (Account.Date(c, "EndTime") - Account.Date(c, "StartTime")).Value.TotalHours), 2)
                    };
                }
            }
        }

        /// <summary>
        /// Per day up to today: the flex balance (opening balance plus presence and absence hours
        /// minus plan over the past days with results) and the holiday days left (entitlement minus the approved
        /// holiday days up to that day).
        /// </summary>
        private IEnumerable<JsonObject> Balances(List<JsonObject> results)
        {
            var id = 1;
            var flex = _account.OpeningFlex;
            var holiday = _account.Entitlements.TryGetValue("HOL", out var entitlement) ? entitlement : 0;
            for (var day = _account.CalendarStart; day <= DateTime.Today; day = day.AddDays(1))
            {
                var reported = results.Where(r => Account.Date(r, "AccountDate") == day).ToList();
                if (day < DateTime.Today && reported.Count > 0)
                {
                    flex += reported.Where(r => WageType(r) != "Extra").Sum(r => (double?)r["WageHours"] ?? 0) - _account.PlanHours(day);
                }
                holiday -= Requests("HOL", "Approved").Count(r => Account.Date(r, "DateFrom") <= day && day <= Account.Date(r, "DateTo") && _account.PlanHours(day) > 0);
                yield return Balance(id++, day, "Flex time (h)", Math.Round(flex, 2));
                yield return Balance(id++, day, "Holiday left (days)", holiday);
            }
        }

        /// <summary>
        /// Per absence type with an entitlement: the working days approved and requested, and what remains.
        /// </summary>
        private IEnumerable<JsonObject> Limits()
        {
            var id = 1;
            foreach (var e in _account.Entitlements)
            {
                var approved = Requests(e.Key, "Approved").Sum(WorkingDays);
                var requested = Requests(e.Key, "Registered").Concat(Requests(e.Key, "Submitted")).Sum(WorkingDays);
                yield return new JsonObject
                {
                    ["RowId"] = id++,
                    ["AbsenceType"] = e.Key,
                    ["AbsenceTypeName"] = (string)Find("AbsenceType", "AbsenceType", e.Key)?["Name"],
                    ["Entitlement"] = e.Value,
                    ["Approved"] = approved,
                    ["Requested"] = requested,
                    ["Remaining"] = e.Value - approved - requested
                };
            }
        }

        #endregion

        #region Helpers

        private IEnumerable<JsonObject> Clockings(DateTime day) => _account.Tables["TimePersDiaryClocking"].Where(c => Account.Date(c, "AccountDate") == day);

        private IEnumerable<JsonObject> Requests(string absenceType, string status) =>
            _account.Tables["HolidayRequest"].Where(r => (string)r["AbsenceType"] == absenceType && (string)r["Status"] == status);

        private double WorkingDays(JsonObject request)
        {
            var days = 0;
            for (var d = Account.Date(request, "DateFrom").Value; d <= Account.Date(request, "DateTo").Value; d = d.AddDays(1))
            {
                days += _account.PlanHours(d) > 0 ? 1 : 0;
            }
            return days;
        }

        private string WageType(JsonObject result) => (string)Find("WageCode", "WageCode", (string)result["WageCode"])?["WageType"] ?? (string)result["WageType"];

        private JsonObject Find(string list, string field, string value) => _lists[list].FirstOrDefault(r => (string)r[field] == value);

        private static JsonObject Balance(int id, DateTime day, string description, double value) =>
            new JsonObject { ["RowId"] = id, ["AccountDate"] = Account.Format(day), ["BalanceDescription"] = description, ["BalanceValue"] = value };

        private static JsonArray Array(IEnumerable<JsonObject> rows) => new JsonArray(rows.Select(r => (JsonNode)r.DeepClone()).ToArray());

        #endregion
    }
}
