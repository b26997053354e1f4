using System;
using System.Linq;
using System.Threading.Tasks;
using TimeTracker.Core;
using TimeTracker.Core.Data;
using TimeTracker.Core.Services;
using TimeTracker.Core.VMs;
using TimeTracker.Data;
using Weltador.Uma.Services.Sync;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The calendar and day view models over a database filled by a sync from the server stand-in
    /// (the ordinary account), built the way the home screen builds them. In the "Database" collection:
    /// the app parameters are static and every database opened reloads them.
    /// </summary>
    [Collection("Database")]
    public class ViewModelTests : IDisposable
    {
        private readonly DataSyncTests _data = new DataSyncTests();

        public void Dispose()
        {
            _data.Dispose();
        }

        private async Task<(TimeTrackerCalendarVM Vm, SyncService Sync)> CalendarAsync()
        {
            var (db, sync) = await _data.SignInAsync();
            Assert.True(await sync.SyncAsync());
            var vm = new TimeTrackerCalendarVM(new TimeTrackerCalendarDefinition(AppParameterExtensions.CalendarStartDate, AppParameterExtensions.CalendarEndDate, AppParameterExtensions.CalendarStartDayOfWeek))
            {
                DataHandler = new DataHandler(db) { SyncService = sync }
            };
            vm.Initialize();
            vm.DataContext = db.CreateDataContext();
            return (vm, sync);
        }

        private static DayVM DayOf(TimeTrackerCalendarVM vm, DateTime date)
        {
            return vm.GetProjectHoursVm((TimeTrackerDay)vm.GetDay(date));
        }

        /// <summary>
        /// The last working day before today (travel time on it) and the sick day of the seed.
        /// </summary>
        private static (DateTime Worked, DateTime Sick) SeedDays(TimeTrackerCalendarVM vm)
        {
            return (vm.DataContext.GetAll<TimePersDiaryResultRow>().Single(r => r.WageCode == "TRAV").AccountDate,
                vm.DataContext.GetAll<TimePersDiaryClockingRow>().Single(c => c.AbsenceType == "SICK").AccountDate);
        }

        [Fact]
        public async Task DayHoursComeFromItsRows()
        {
            var (vm, _) = await CalendarAsync();
            var (worked, sick) = SeedDays(vm);

            var day = DayOf(vm, worked);
            var sickDay = DayOf(vm, sick);

            Assert.True(vm.Data.HasData);
            // 08:00-12:00 and 12:30-16:30 worked; the half hour of travel time is extra.
            Assert.Equal(new[] { 8, 8, 0, 7.5, 1.5 }, new[] { day.DailyScheduleHours, day.PresHours, day.AbsenceHours, day.ProjectHours, day.WorkOrderHours });
            Assert.Equal(new[] { 8, 0, 8.0 }, new[] { sickDay.DailyScheduleHours, sickDay.PresHours, sickDay.AbsenceHours });
        }

        [Fact]
        public async Task ConfirmingSelectedDaysFlipsThemAndLeavesThemToSync()
        {
            var (vm, sync) = await CalendarAsync();
            vm.SelectDays(vm.DataContext.GetAll<EmpDailyScheduleRow>().Where(s => s.IsConfirmable && !s.Confirmed).Take(2).Select(s => s.AccountDate));

            Assert.All(vm.DaySummaries, d => Assert.True(d.CanConfirm && !d.CanUnConfirm));
            vm.ConfirmSelectedDays();

            Assert.All(vm.DaySummaries, d => Assert.True(!d.CanConfirm && d.CanUnConfirm && d.SyncState == SynchronizationState.Modified));
            Assert.Equal(SynchronizationState.Modified, vm.SyncState);
            Assert.Equal(2, vm.DataHandler.GetPendingTransitions().Count);
            Assert.True(await sync.SyncAsync());
            await vm.UpdateCalendar();
            Assert.All(vm.DaySummaries, d => Assert.True(d.CanUnConfirm && d.EmpDailyScheduleInfo.DayStatus == "Confirmed"));
            Assert.Equal(SynchronizationState.Current, vm.SyncState);

            vm.UnConfirmSelectedDays();

            Assert.All(vm.DaySummaries, d => Assert.True(d.CanConfirm && !d.CanUnConfirm));
            Assert.Equal(2, vm.DataHandler.GetPendingTransitions().Count);
        }

        [Fact]
        public async Task BalancesAndAbsenceLimitsFollowTheData()
        {
            var (vm, sync) = await CalendarAsync();
            var (worked, _) = SeedDays(vm);
            var day = DayOf(vm, worked);
            var flex = day.TimeBalanceValues.Single(b => b.BalanceDescription == "Flex time (h)").BalanceValue;
            var holiday = vm.Data.AbsenceLimits.Single(l => l.AbsenceType == "HOL");
            var table = new AbsenceLimitsTableListVM(vm.Data.AbsenceLimits);
            var row = vm.Data.AbsenceLimits.ToList().IndexOf(holiday);
            Assert.Equal(new[] { "Holiday", "25", holiday.Approved.ToString(), holiday.Requested.ToString(), holiday.Remaining.ToString() }, table.GetRowContents(row).Select(c => c.Contents));

            // An hour and a half more worked on the day, and a two-day holiday request from the next Monday on.
            var monday = DateTime.Today.AddDays(7 + ((8 - (int)DateTime.Today.DayOfWeek) % 7));
            vm.DataContext.Insert(new TimePersDiaryClockingRow { AccountDate = worked, TimeType = ClockingTimeType.Work, StartTime = worked.AddHours(17), EndTime = worked.AddHours(18.5) });
            vm.DataContext.Insert(new HolidayRequestRow { DateFrom = monday, DateTo = monday.AddDays(1), AbsenceType = "HOL", Status = AbsenceRequestStatus.Registered });
            Assert.True(await sync.SyncAsync());
            await vm.UpdateCalendar();

            Assert.Equal(9.5, day.PresHours);
            Assert.Equal(flex + 1.5, day.TimeBalanceValues.Single(b => b.BalanceDescription == "Flex time (h)").BalanceValue);
            Assert.Equal(holiday.Remaining - 2, vm.Data.AbsenceLimits.Single(l => l.AbsenceType == "HOL").Remaining);
            Assert.Equal((holiday.Remaining - 2).ToString(), new AbsenceLimitsTableListVM(vm.Data.AbsenceLimits).GetRowContents(row).Last().Contents);
        }

        [Fact]
        public async Task SettingTheDayMovesTheListsToThatDay()
        {
            var (vm, _) = await CalendarAsync();
            var (worked, sick) = SeedDays(vm);
            var day = DayOf(vm, worked);
            Assert.Equal(2, day.ProjectTransactions.Count());
            Assert.Equal("Team meeting about the release", day.TimeRegNotesRow.NoteText);

            day.Day = (TimeTrackerDay)vm.GetDay(sick);

            Assert.Empty(day.ProjectTransactions);
            Assert.Empty(day.WorkOrderCodings);
            Assert.Equal("Sick, doctor's note sent", day.TimeRegNotesRow.NoteText);
            Assert.Equal(ClockingTimeType.Absence, day.TimePersDiaryClockingRows.Single().TimeType);
            Assert.Equal(vm.DataContext.GetForDay<TimeBalanceValueRow>(sick).Select(b => b.BalanceValue), day.TimeBalanceValues.Select(b => b.BalanceValue));
            Assert.Equal(worked, (DateTime)DayOf(vm, worked).Day);
        }
    }
}
