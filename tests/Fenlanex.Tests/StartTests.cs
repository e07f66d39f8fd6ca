using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// The app's start: the version check, then the login screen, or main for a user who stayed signed in.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsLoginThenSignInReachesTheDashboard()
        {
            StandIn.Device device = AppDevice.Start();
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);

            device.Execute("type editTextemail jane.doe@example.com");
            device.Execute("type editTextpassword " + AppDevice.Password);
            string screen = device.Execute("tap buttonLogin");
            Assert.Contains("ActivityGetStarted", screen);

            screen = device.Execute("tap textview_skip");
            Assert.Contains("HomeFragment", screen);
            Assert.Empty(device.Errors);
        }
    }
}
