using System;
using System.Linq;
using System.Threading.Tasks;
using TimeTracker.Core;
using TimeTracker.Core.Data;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;
using TimeTracker.Core.Services;
using TimeTracker.Data;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.UI.Forms;
using Xunit;
using ClockingType = TimeTracker.Core.Parameters.ClockingParameters.ClockingType;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The rules of a day over a database filled by a sync from the server stand-in (the ordinary
    /// account), with the view models built the way the home screen builds them: the hours from the
    /// day's rows, and the clocking types that the device tests don't take.
    /// </summary>
    public class DayRulesTests : IDisposable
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
                DataHandler = new DataHandler(db, sync)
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

        /// <summary>
        /// Loads the form, types the texts into its fields and saves.
        /// </summary>
        private static async Task<T> SaveAsync<T>(T form, object parameters, params (string Field, string Text)[] input) where T : FormDataBase
        {
            await form.LoadAsync(parameters);
            foreach (var (field, text) in input)
            {
                form.Form[field].Text = text;
            }
            Assert.True(await form.SaveAsync(), form.ValidationMessage);
            return form;
        }

        [Fact]
        public async Task ClockingsLunchOutAndIn()
        {
            var (vm, _) = await CalendarAsync();
            var day = DayOf(vm, vm.DataContext.GetAll<TimePersDiaryClockingRow>().Single(c => c.EndTime == null).AccountDate);

            await SaveAsync(new ClockingFormData(), new ClockingParameters(day) { Type = ClockingType.ClockLunch }, ("StartTime", "12:00"), ("EndTime", "12:30"));
            await SaveAsync(new ClockingFormData(), new ClockingParameters(day) { Type = ClockingType.ClockOut }, ("EndTime", "16:30"));
            Assert.False(day.CanCloseClockingInterval);
            var clockIn = await SaveAsync(new ClockingFormData(), new ClockingParameters(day) { Type = ClockingType.ClockIn });

            Assert.Contains(day.TimePersDiaryClockingRows, c => c.TimeType == ClockingTimeType.Lunch && c.Hours == 0.5);
            Assert.Contains(day.TimePersDiaryClockingRows, c => c.TimeType == ClockingTimeType.Work && c.EndTime == ((DateTime)day.Day).AddHours(16.5));
            Assert.Equal(((DateTime)day.Day).Date + (TimeSpan)clockIn.Form["StartTime"].Value, day.TimePersDiaryClockingRows.Single(c => c.EndTime == null).StartTime);
        }
    }
}
