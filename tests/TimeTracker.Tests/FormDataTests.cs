using System;
using System.Linq;
using System.Threading.Tasks;
using TimeTracker.Core;
using TimeTracker.Core.Data;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;
using TimeTracker.Core.Services;
using TimeTracker.Data;
using Weltador.Uma.Data;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.UI.Controls.Input;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.UI.Services;
using Xunit;
using ClockingType = TimeTracker.Core.Parameters.ClockingParameters.ClockingType;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The six forms' data over a database filled by a sync from the server stand-in (the ordinary
    /// account): adding and editing rows, deleting, the required check and lookups.
    /// </summary>
    public class FormDataTests : IDisposable
    {
        private readonly DataSyncTests _data = new DataSyncTests();

        public void Dispose()
        {
            _data.Dispose();
        }

        /// <summary>
        /// Picks the item with the given text the way the lookup dialog does; no text cancels.
        /// </summary>
        private class PickLookup : ILookupService
        {
            private readonly string _text;

            public PickLookup(string text)
            {
                _text = text;
            }

            public Task<LookupResult<T>> OpenLookup<T>(LookupRequest<T> request)
            {
                var dialog = new LookupDialog { Request = request };
                dialog.ListData.SelectedItem = dialog.ListData.Items.FirstOrDefault(i => i.Text == _text);
                return Task.FromResult(dialog.ListData.GetResult<T>());
            }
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
            return (vm, sync);
        }

        private static DayVM DayOf(TimeTrackerCalendarVM vm, DateTime date)
        {
            return vm.GetProjectHoursVm((TimeTrackerDay)vm.GetDay(date));
        }

        /// <summary>
        /// Loads the form, types the texts into its fields ("=text" picks from the list) and saves.
        /// </summary>
        private static async Task<T> SaveAsync<T>(T form, object parameters, params (string Field, string Text)[] input) where T : FormDataBase
        {
            await form.LoadAsync(parameters);
            foreach (var (field, text) in input)
            {
                if (text.StartsWith("="))
                {
                    await form.Form[field].PickAsync(new PickLookup(text.Substring(1)));
                }
                else
                {
                    form.Form[field].Text = text;
                }
            }
            Assert.True(await form.SaveAsync(), form.ValidationMessage);
            return form;
        }

        [Fact]
        public async Task EachFormAddsARowToSync()
        {
            var (vm, _) = await CalendarAsync();
            var data = vm.DataContext;
            var open = DayOf(vm, data.GetAll<TimePersDiaryClockingRow>().Single(c => c.EndTime == null).AccountDate);
            var days = data.GetAll<EmpDailyScheduleRow>().Where(s => s.PlannedHours > 0 && s.AccountDate < open.Day && s.AccountDate > ((DateTime)open.Day).AddDays(-30))
                .Select(s => DayOf(vm, s.AccountDate)).Where(d => !d.HasNote && !d.HasClockingRows).TakeLast(2).ToList();
            var free = days[0];

            await SaveAsync(new TimeRegNotesFormData(), new NotesParameters(free), ("NoteText", "Dentist at three"));
            await SaveAsync(new WageCodeHoursFormData(), new WageCodeHoursParameters(free), ("WageCode", "=Overtime 50%"), ("WageHours", "1.5"));
            await SaveAsync(new ProjectHoursFormData(), new ProjectHoursParameters(free), ("ProjectId", "=Mobile app"), ("InternalQuantity", "2"));
            await SaveAsync(new WorkOrderHoursFormData(), new WorkOrderHoursParameters(free), ("OrderNo", "=Install meter, Park Avenue 3"), ("Quantity", "1.25"));
            await SaveAsync(new AbsenceRequestFormData(), new AbsenceRequestParameters { VM = open }, ("DateTo", ((DateTime)open.Day).AddDays(30).ToString("yyyy-MM-dd")), ("AbsenceType", "=Holiday"));
            await SaveAsync(new ClockingFormData(), new ClockingParameters(days) { Type = ClockingType.Absence }, ("AbsenceType", "=Sickness"));

            var pending = vm.DataHandler.GetPendingTransitions();
            Assert.All(pending, t => Assert.Equal(TransitionOperation.Created, t.Operation));
            Assert.Equal(7, pending.Count);
            Assert.Equal("Dentist at three", free.TimeRegNotesRow.NoteText);
            Assert.Contains(free.TimePersDiariesTransactionResults, r => r.WageName == "Overtime 50%" && r.WageType == WageCodeType.Extra && r.WageHours == 1.5);
            Assert.Equal(new[] { 2, 1.25 }, new[] { free.ProjectHours, free.WorkOrderHours });
            Assert.Contains(data.GetAll<HolidayRequestRow>(), h => h.DateFrom == (DateTime)open.Day && h.AbsenceType == "HOL" && h.Status == AbsenceRequestStatus.Registered);
            Assert.All(days, d => Assert.Contains(d.TimePersDiaryClockingRows, c => c.AbsenceType == "SICK" && c.StartTime == d.EmpDailyScheduleInfo.PlannedStart));
        }

        [Fact]
        public async Task EachFormEditsItsRow()
        {
            var (vm, _) = await CalendarAsync();
            var data = vm.DataContext;
            var note = data.GetAll<TimeRegNotesRow>().First();
            var result = data.GetAll<TimePersDiaryResultRow>().First(r => r.WageCode == "TRAV");
            var project = data.GetAll<ProjectTransactionRow>().First();
            var workOrder = data.GetAll<WorkOrderCodingRow>().First();
            var clocking = data.GetAll<TimePersDiaryClockingRow>().First(c => c.EndTime != null);

            await SaveAsync(new TimeRegNotesFormData(), new NotesParameters(DayOf(vm, note.AccountDate)) { Note = note }, ("NoteText", "Changed note"));
            await SaveAsync(new WageCodeHoursFormData(), new WageCodeHoursParameters(DayOf(vm, result.AccountDate)) { WageHoursLine = result }, ("WageHours", "0.75"));
            await SaveAsync(new ProjectHoursFormData(), new ProjectHoursParameters(DayOf(vm, project.AccountDate)) { ProjectHoursLine = project }, ("InternalQuantity", "3"));
            await SaveAsync(new WorkOrderHoursFormData(), new WorkOrderHoursParameters(DayOf(vm, workOrder.AccountDate)) { WorkOrderCodingRow = workOrder }, ("Description", "Done"));
            var request = data.GetAll<HolidayRequestRow>().First(h => h.Status == AbsenceRequestStatus.Registered);
            await SaveAsync(new AbsenceRequestFormData(), new AbsenceRequestParameters { VM = DayOf(vm, clocking.AccountDate), HolidayRequestLine = request }, ("Reason", "Wedding"));
            await SaveAsync(new ClockingFormData(), new ClockingParameters(DayOf(vm, clocking.AccountDate)) { Type = ClockingType.EditClockingIntervals, ClockingRow = clocking }, ("EndTime", "17:05"));

            Assert.Equal(6, vm.DataHandler.GetPendingTransitions().Count(t => t.Operation == TransitionOperation.Modified));
            Assert.Equal("Changed note", data.Find<TimeRegNotesRow>(note.RowId).NoteText);
            Assert.Equal(new double?[] { 0.75, 3 }, new[] { data.Find<TimePersDiaryResultRow>(result.RowId).WageHours, data.Find<ProjectTransactionRow>(project.RowId).InternalQuantity });
            Assert.Equal("Done", data.Find<WorkOrderCodingRow>(workOrder.RowId).Description);
            Assert.Equal("Wedding", data.Find<HolidayRequestRow>(request.RowId).Reason);
            Assert.Equal(clocking.AccountDate.Date.AddHours(17).AddMinutes(5), data.Find<TimePersDiaryClockingRow>(clocking.RowId).EndTime);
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

        [Fact]
        public async Task DeleteRemovesTheRowPendingTheSync()
        {
            var (vm, sync) = await CalendarAsync();
            var note = vm.DataContext.GetAll<TimeRegNotesRow>().First();
            var form = new TimeRegNotesFormData();
            var changed = false;
            var deleted = false;
            form.PropertyChanged += (s, e) => changed |= e.PropertyName == nameof(form.CanDelete);
            form.OnAfterDelete += (s, e) => deleted = true;

            await form.LoadAsync(new NotesParameters(DayOf(vm, note.AccountDate)) { Note = note });
            Assert.True(form.CanDelete && changed);
            await form.DeleteAsync();

            Assert.True(deleted);
            Assert.DoesNotContain(vm.DataContext.GetAll<TimeRegNotesRow>(), n => n.RowId == note.RowId);
            Assert.Equal(SynchronizationState.Deleted, vm.DataContext.GetAll<TimeRegNotesRow>(true).Single(n => n.RowId == note.RowId).SyncState);
            Assert.Equal(TransitionOperation.Deleted, vm.DataHandler.GetPendingTransitions().Single().Operation);
            Assert.True(await sync.SyncAsync());
            Assert.DoesNotContain(vm.DataContext.GetAll<TimeRegNotesRow>(true), n => n.RowId == note.RowId);
        }

        [Fact]
        public async Task SaveWithARequiredFieldEmptyIsRefused()
        {
            var (vm, _) = await CalendarAsync();
            var form = new WageCodeHoursFormData();
            await form.LoadAsync(new WageCodeHoursParameters(DayOf(vm, DateTime.Today)));
            form.Form["WageHours"].Text = "2";

            Assert.False(await form.SaveAsync());
            Assert.Equal("Required: Wage code", form.ValidationMessage);
            Assert.Empty(vm.DataHandler.GetPendingTransitions());
        }

        [Fact]
        public async Task ALookupPickFillsItsFieldAndACancelLeavesIt()
        {
            var (vm, _) = await CalendarAsync();
            var form = new ProjectHoursFormData();
            await form.LoadAsync(new ProjectHoursParameters(DayOf(vm, DateTime.Today)));
            var project = form.Form["ProjectId"];

            await project.PickAsync(new PickLookup("Internal training"));
            await project.PickAsync(new PickLookup(null));

            Assert.Equal(("P300", "Internal training"), ((string)project.Value, project.Text));
        }
    }
}
