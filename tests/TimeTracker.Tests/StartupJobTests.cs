using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The start-up and session jobs of the app, run in the device as a user runs them.
    /// </summary>
    public class StartupJobTests
    {
        [Fact]
        public void SignInSyncsAndOpensHomeAndARestartKeepsTheSession()
        {
            using var app = new AppDevice();
            Assert.Equal("TimeTrackerLogin", app.Device.CurrentActivity.GetType().Name);

            app.SignIn();
            app.Restart();
            Assert.True(app.Device.WaitUntil(() => app.Device.CurrentActivity?.GetType().Name == "MainActivity"), app.Device.Screen());
        }
    }
}
