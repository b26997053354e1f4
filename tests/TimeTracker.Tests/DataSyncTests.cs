/*
 * Runs the data layer against a TestServer on a loopback port and checks that a failed sync keeps
 * local changes pending. SignInAsync logs in through SessionClient, creates a fresh folder under
 * the temp path and builds an AppDatabaseController and a SyncService that uses the session token.
 * Dispose stops the server and deletes every folder that SignInAsync created. The test syncs once
 * with the server up, inserts a clocking row locally, stops the server, then expects the second
 * sync to return false and raise Started then Failed, with the row still Created and one pending
 * transition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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
    /// The data side against a server stand-in on a free loopback port: a failed sync keeps the
    /// local changes pending.
    /// </summary>
    public class DataSyncTests : IDisposable
    {
        private readonly TestServer _server = new TestServer();
        /// <summary>
        /// Every folder handed out by SignInAsync, so Dispose can delete each one recursively.
        /// </summary>
        private readonly List<string> _folders = new List<string>();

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
            var login = await SessionClient.LoginAsync(_server.Url, "anna", "anna123");
            Assert.True(login.Succeeded, login.Message);
            var folder = Path.Combine(Path.GetTempPath(), "tt-data-" + Guid.NewGuid().ToString("N"));
            _folders.Add(folder);
            var db = new AppDatabaseController(null, new AppDataSettings(_server.Url, folder), null);
            return (db, new SyncService(db, _server.Url, login.Token));
        }

        [Fact]
        public async Task SyncWithTheServerDownFailsAndKeepsChangesPending()
        {
            var (db, sync) = await SignInAsync();
            // The first sync runs while the server is up, so the later failure comes only from the
            // server being gone.
            await sync.SyncAsync();
            var data = db.CreateDataContext();
            var clocking = new TimePersDiaryClockingRow { AccountDate = DateTime.Today, TimeType = ClockingTimeType.Work, StartTime = DateTime.Today.AddHours(9) };
            data.Insert(clocking);
            var events = new List<SyncEventArgs>();
            sync.SyncEvent += (s, e) => events.Add(e);
            // Stopping the server here, after subscribing, makes the next SyncAsync fail while its
            // events are still recorded.
            _server.Dispose();

            Assert.False(await sync.SyncAsync());

            Assert.Equal(new[] { SyncEventType.Started, SyncEventType.Failed }, events.Select(e => e.EventType));
            Assert.False(string.IsNullOrEmpty(events.Last().Message));
            Assert.Equal(SynchronizationState.Created, data.Find<TimePersDiaryClockingRow>(clocking.RowId).SyncState);
            Assert.Single(db.GetPendingTransitions());
        }
    }
}
