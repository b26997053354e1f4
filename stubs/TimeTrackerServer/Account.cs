// Stand-in of the TimeTracker server: one employee account of the stand-in and its stored rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace TimeTrackerServer
{
    /// <summary>
    /// An employee account: sign-in data, parameters, work plan, confirmed days and the rows the
    /// employee reported. Built from the seed, where dates are working-day offsets from today.
    /// </summary>
    public class Account
    {
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        public string User { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public bool MustChangePassword { get; set; }
        public DateTime? DemoDate { get; set; }
        public JsonObject Parameters { get; set; }
        public int MonthsBack { get; set; }
        public int MonthsAhead { get; set; }
        public double[] WeekPlan { get; set; }
        public TimeSpan PlannedStart { get; set; }
        public int ClosedBefore { get; set; }
        public double OpeningFlex { get; set; }
        public HashSet<DateTime> ManualResultDays { get; set; }
        public HashSet<DateTime> ConfirmedDays { get; set; }
        public Dictionary<string, double> Entitlements { get; set; }
        public Dictionary<string, List<JsonObject>> Tables { get; set; }

        public DateTime CalendarStart => FirstOfMonth(DateTime.Today).AddMonths(-MonthsBack);
        public DateTime CalendarEnd => FirstOfMonth(DateTime.Today).AddMonths(MonthsAhead + 1).AddDays(-1);

        /// <summary>
        /// Reads an account from the seed; the rows of each table get RowIds 1, 2, ...
        /// </summary>
        public static Account FromSeed(JsonObject seed, IEnumerable<string> tables)
        {
            var account = new Account
            {
                User = (string)seed["user"],
                Password = (string)seed["password"],
                Name = (string)seed["name"],
                MustChangePassword = (bool?)seed["mustChangePassword"] ?? false,
                Parameters = seed["parameters"].AsObject(),
                MonthsBack = (int)seed["monthsBack"],
                MonthsAhead = (int)seed["monthsAhead"],
                WeekPlan = seed["weekPlan"].AsArray().Select(n => (double)n).ToArray(),
                PlannedStart = TimeSpan.Parse((string)seed["plannedStart"], CultureInfo.InvariantCulture),
                ClosedBefore = (int)seed["closedBefore"],
                OpeningFlex = (double?)seed["openingFlex"] ?? 0,
                Entitlements = seed["entitlements"].AsObject().ToDictionary(p => p.Key, p => (double)p.Value),
                Tables = new Dictionary<string, List<JsonObject>>()
            };
            account.ManualResultDays = new HashSet<DateTime>(seed["manualResultDays"].AsArray().Select(n => account.WorkDay((int)n)));
            account.ConfirmedDays = new HashSet<DateTime>(seed["confirmedDays"].AsArray().Select(n => account.WorkDay((int)n)));
            account.DemoDate = seed["demoDate"] == null ? (DateTime?)null : account.WorkDay((int)seed["demoDate"]);
            var rows = seed["tables"].AsObject();
            foreach (var table in tables)
            {
                account.Tables[table] = (rows[table]?.AsArray() ?? new JsonArray()).Select((r, i) => account.FromSeedRow(r.AsObject(), i + 1)).ToList();
            }
            return account;
        }

        public double PlanHours(DateTime day) => WeekPlan[(int)day.DayOfWeek];

        public bool IsClosed(DateTime day) => (day - DateTime.Today).TotalDays < ClosedBefore;

        public bool IsConfirmable(DateTime day) => !IsClosed(day) && day <= DateTime.Today;

        /// <summary>
        /// The working day at the given offset: 0 is today or the last working day before it,
        /// -n lies n working days before that, +n n working days after today.
        /// </summary>
        public DateTime WorkDay(int offset)
        {
            var day = DateTime.Today;
            var step = offset > 0 ? 1 : -1;
            while (PlanHours(day) == 0)
            {
                day = day.AddDays(-1);
            }
            for (var n = Math.Abs(offset); n > 0; n--)
            {
                do
                {
                    day = day.AddDays(step);
                }
                while (PlanHours(day) == 0);
            }
            return day;
        }

        public static DateTime? Date(JsonObject row, string field)
        {
            var s = (string)row[field];
            return s == null ? (DateTime?)null : DateTime.ParseExact(s, DateFormat, CultureInfo.InvariantCulture);
        }

        public static string Format(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

        private static DateTime FirstOfMonth(DateTime d) => new DateTime(d.Year, d.Month, 1);

        /// <summary>
        /// Seed row → stored row: AccountDate, DateFrom and DateTo hold working-day offsets;
        /// StartTime and EndTime hold "HH:mm" on the row's AccountDate.
        /// </summary>
        private JsonObject FromSeedRow(JsonObject seedRow, long rowId)
        {
            var row = new JsonObject { ["RowId"] = rowId };
            foreach (var field in seedRow)
            {
                row[field.Key] = field.Key is "AccountDate" or "DateFrom" or "DateTo" ? Format(WorkDay((int)field.Value))
                    : field.Key is "StartTime" or "EndTime" ? null : field.Value?.DeepClone();
            }
            foreach (var field in new[] { "StartTime", "EndTime" }.Where(f => seedRow[f] != null))
            {
                row[field] = Format(Date(row, "AccountDate").Value + TimeSpan.Parse((string)seedRow[field], CultureInfo.InvariantCulture));
            }
            return row;
        }
    }
}
