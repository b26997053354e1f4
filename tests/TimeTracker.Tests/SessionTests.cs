using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using TimeTracker.Core;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Services;
using Unity;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Dialogs;
using Weltador.Uma.Services;
using Weltador.Uma.Services.Sync;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The session (TimeTrackerAppBase) against a server stand-in on a free loopback port: sign-in,
    /// first sync, refusal, try-me, a forced password change and logout.
    /// </summary>
    public class SessionTests : IDisposable
    {
        private readonly TestServer _server = new TestServer();
        private readonly string _url;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tt-session-" + Guid.NewGuid().ToString("N"));

        public SessionTests()
        {
            _url = _server.Url;
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public async Task SignInStartsASessionWhoseFirstSyncInitializesIt()
        {
            var app = CreateApp();
            Assert.Null(await app.LoginAsync(_url, "anna", "anna123"));
            Assert.Equal("anna", app.CurrentSession.UserName);

            Assert.Equal(SyncEventType.Finished, (await app.SyncEnded.Task.WaitAsync(TimeSpan.FromSeconds(20))).EventType);
            Assert.True(app.CurrentSession.IsInitialized);
            Assert.NotNull(app.CurrentContainer.Resolve<IDataHandler>());
            Assert.Equal(app.CurrentSession.Token, CreateApp().CurrentSession.Token);
        }

        [Fact]
        public async Task AWrongPasswordIsRefusedWithTheServersMessage()
        {
            var app = CreateApp();
            Assert.Equal("Wrong user name or password.", await app.LoginAsync(_url, "anna", "wrong"));
            Assert.NotNull(await app.LoginAsync(_url, "", "anna123"));
            Assert.Null(app.CurrentSession);
        }

        [Fact]
        public async Task TryMeSignsInToTheDemoAccount()
        {
            var demoDate = (await SessionClient.LoginAsync(_url, "demo", "demo")).DemoDate;
            var app = CreateApp();
            Assert.Null(await app.TryMeAsync(_url));
            Assert.Equal("demo", app.CurrentSession.UserName);
            Assert.True(ApplicationData.Instance.InTryMeMode);
            Assert.Equal(demoDate, ApplicationData.Instance.TryMeDateNow);
            await app.LogoutAsync();
        }

        [Fact]
        public async Task AFlaggedUserIsAskedForANewPasswordThatWorksNextTime()
        {
            var app = CreateApp();
            app.NewPassword = "ben456";
            Assert.Null(await app.LoginAsync(_url, "ben", "ben123"));
            Assert.NotNull(app.AskedWith);
            Assert.Equal(SyncEventType.Finished, (await app.SyncEnded.Task.WaitAsync(TimeSpan.FromSeconds(20))).EventType);
            await app.LogoutAsync();

            app.AskedWith = null;
            Assert.Null(await app.LoginAsync(_url, "ben", "ben456"));
            Assert.Null(app.AskedWith);
            while (app.SyncService.IsSyncing)
            {
                await Task.Delay(50);
            }
        }

        [Fact]
        public async Task LogoutEndsTheSession()
        {
            var app = CreateApp();
            await app.LoginAsync(_url, "anna", "anna123");
            await app.SyncEnded.Task.WaitAsync(TimeSpan.FromSeconds(20));
            await app.LogoutAsync();
            Assert.True(app.Ended);
            Assert.Null(app.CurrentSession);
            Assert.Null(CreateApp().CurrentSession);
        }

        private TestApp CreateApp()
        {
            var settings = new AppDataSettings(_url, _folder);
            return new TestApp(new UnityContainer(), new AppDatabaseController(null, settings, null), settings);
        }

        /// <summary>
        /// The app base with hooks that record what happened; the password dialog answers NewPassword.
        /// </summary>
        private class TestApp : TimeTrackerAppBase
        {
            public TestApp(IUnityContainer container, IAppDatabaseController db, Weltador.Uma.Utility.ISettings settings)
                : base(container, db, null, settings)
            {
            }

            public TaskCompletionSource<SyncEventArgs> SyncEnded { get; } = new TaskCompletionSource<SyncEventArgs>();
            public string NewPassword { get; set; }
            public string AskedWith { get; set; }
            public bool Ended { get; private set; }

            protected override void OnSyncEvent(SyncService syncService, SyncEventArgs e)
            {
                if (e.EventType != SyncEventType.Started)
                {
                    SyncEnded.TrySetResult(e);
                }
            }

            protected override void OnSessionEnded()
            {
                Ended = true;
            }

            protected override async Task<ChangePasswordDialogResult> ShowChangePasswordDialogAsync(string message)
            {
                AskedWith = message;
                return new ChangePasswordDialogResult(await ChangePasswordAsync(NewPassword) == null);
            }
        }
    }
}
