using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using TimeTracker.Core;
using TimeTracker.Core.Services;
using TimeTracker.Data;
using Weltador.Uma.Data;
using Weltador.Uma.Services;
using Weltador.Uma.Services.Sync;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The data side against a server stand-in on a free loopback port: a sync fills the local
    /// database, local changes reach the server and come back current, a failed sync keeps them pending.
    /// </summary>
    [Collection("Database")]
    public class DataSyncTests : IDisposable
    {
        private readonly TestServer _server = new TestServer();
        private readonly string _url;
        private readonly List<string> _folders = new List<string>();

        public DataSyncTests()
        {
            _url = _server.Url;
        }

        public void Dispose()
        {
            _server.Dispose();
            _folders.ForEach(f => Directory.Delete(f, true));
        }

        /// <summary>
        /// Signs in as the ordinary account and gives a fresh local database with its sync service.
        /// </summary>
        internal async Task<(AppDatabaseController Db, SyncService Sync)> SignInAsync()
        {
            var login = await SessionClient.LoginAsync(_url, "anna", "anna123");
            Assert.True(login.Succeeded, login.Message);
            var folder = Path.Combine(Path.GetTempPath(), "tt-data-" + Guid.NewGuid().ToString("N"));
            _folders.Add(folder);
            var db = new AppDatabaseController(null, new AppDataSettings(_url, folder), null);
            return (db, new SyncService(db, _url, login.Token));
        }

        [Fact]
        public async Task SyncFillsTheLocalDatabase()
        {
            var (db, sync) = await SignInAsync();
            Assert.False(db.IsInitialized);

            Assert.True(await sync.SyncAsync());

            var data = db.CreateDataContext();
            Assert.True(db.IsInitialized);
            Assert.Equal(SyncEventType.Finished, sync.LastEvent.EventType);
            Assert.Contains(data.GetAll<TimePersDiaryClockingRow>(), c => c.EndTime == null);
            Assert.Equal(5, data.GetAll<HolidayRequestRow>().Count);
            Assert.NotEmpty(data.GetAll<EmpDailyScheduleRow>());
            Assert.NotEmpty(data.GetAll<TimeBalanceValueRow>());
            Assert.Equal(17, data.GetAll<AbsenceLimitRow>().Single(l => l.AbsenceType == "HOL").Remaining);
            Assert.All(data.GetAll<ProjectTransactionRow>(), p => Assert.Equal(SynchronizationState.Current, p.SyncState));
            Assert.Empty(db.GetPendingTransitions());
        }

        [Fact]
        public async Task LocalChangesReachTheServerAndComeBackCurrent()
        {
            var (db, sync) = await SignInAsync();
            await sync.SyncAsync();
            var data = db.CreateDataContext();
            var day = data.GetAll<EmpDailyScheduleRow>().First(s => s.IsEditable && data.GetForDay<TimeRegNotesRow>(s.AccountDate).Count == 0).AccountDate;
            data.Insert(new TimeRegNotesRow { AccountDate = day, NoteText = "Written offline" });
            var project = data.GetAll<ProjectTransactionRow>().First(p => p.ProjectId == "P200");
            project.InternalQuantity = 2.25;
            data.Update(project);
            Assert.Equal(new[] { TransitionOperation.Created, TransitionOperation.Modified }, db.GetPendingTransitions().Select(t => t.Operation).OrderBy(o => o));

            Assert.True(await sync.SyncAsync());

            Assert.Empty(db.GetPendingTransitions());
            Assert.Equal(SynchronizationState.Current, data.GetForDay<TimeRegNotesRow>(day).Single(n => n.NoteText == "Written offline").SyncState);
            Assert.Equal(SynchronizationState.Current, data.GetAll<ProjectTransactionRow>().Single(p => p.ProjectId == "P200" && p.InternalQuantity == 2.25).SyncState);
            // A second device of the same employee gets both changes from the server.
            var (other, otherSync) = await SignInAsync();
            await otherSync.SyncAsync();
            Assert.Contains(other.CreateDataContext().GetForDay<TimeRegNotesRow>(day), n => n.NoteText == "Written offline");
            Assert.Contains(other.CreateDataContext().GetAll<ProjectTransactionRow>(), p => p.InternalQuantity == 2.25);
        }

        [Fact]
        public async Task SyncWithTheServerDownFailsAndKeepsChangesPending()
        {
            var (db, sync) = await SignInAsync();
            await sync.SyncAsync();
            var data = db.CreateDataContext();
            var clocking = new TimePersDiaryClockingRow { AccountDate = DateTime.Today, TimeType = ClockingTimeType.Work, StartTime = DateTime.Today.AddHours(9) };
            data.Insert(clocking);
            var events = new List<SyncEventArgs>();
            sync.SyncEvent += (s, e) => events.Add(e);
            _server.Dispose();

            Assert.False(await sync.SyncAsync());

            Assert.Equal(new[] { SyncEventType.Started, SyncEventType.Failed }, events.Select(e => e.EventType));
            Assert.False(string.IsNullOrEmpty(events.Last().Message));
            Assert.Equal(SynchronizationState.Created, data.Find<TimePersDiaryClockingRow>(clocking.RowId).SyncState);
            Assert.Single(db.GetPendingTransitions());
        }
    }
}
