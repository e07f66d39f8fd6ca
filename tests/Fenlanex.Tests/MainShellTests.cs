using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Preferences;
using FenlaNex;
using FenlaNex.Droid;
using StandIn;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// The main screen's shell run from the device: drawer and bottom bar, notifications, push,
    /// settings, contact us, learn, user manual, privacy, log out and exit.
    /// </summary>
    public class MainShellTests
    {
        /// <summary>
        /// Account used by most tests; the assertions below expect it to be active and to start
        /// with exactly one unread notification.
        /// </summary>
        private const string Jane = "jane.doe@example.com";

        /// <summary>
        /// Runs once for an active account and once for an inactive one, whose sign-in leaves a
        /// dialog that must be dismissed before the drawer can be opened.
        /// </summary>
        [Theory]
        [InlineData(Jane, true)]
        [InlineData("sam.inactive@example.com", false)]
        public void DrawerFollowsTheAccountAndTheBottomBarOpensItsScreens(string email, bool active)
        {
            Device device = AppDevice.SignIn(email);
            if (!active)
            {
                device.Execute("tap buttonDialogAction");
            }
            // Opening the drawer returns its item dump: contact us must appear and device removal
            // must not, while the vehicle maintenance and change service center items appear only
            // when the account is active.
            string screen = device.Execute("tap imageViewOption");
            Assert.Contains("nav_item_contact_us \"Contact Us\"", screen);
            Assert.DoesNotContain("device_removal", screen);
            Assert.Equal(active, screen.Contains("vehicle_maintenance_services"));
            Assert.Equal(active, screen.Contains("nav_item_change_service_center"));
            // Each bottom-bar command returns the screen after the switch, so the bracketed
            // fragment name shows what opened; dashboard goes last, and its dump marks
            // menu_dashboard with an asterisk ahead of the other items.
            Assert.Contains("[ProfileFragment", device.Execute("menu menu_profile"));
            Assert.Contains("[PaymentHolderFragment", device.Execute("menu menu_payment"));
            Assert.Contains("[FragmentLearn]", device.Execute("menu menu_learn"));
            Assert.Contains("menu: *menu_dashboard \"Dashboard\", menu_profile", device.Execute("menu menu_dashboard"));
        }

        [Fact]
        public void NotificationListShowsDaysAndARowOpensItsLink()
        {
            Device device = AppDevice.SignIn(Jane);
            // The badge starts at 1 from this account's data and must be gone once the list has
            // been opened.
            Assert.Equal("1", device.Text("textViewCount"));
            device.Execute("tap imageViewNotification");
            string screen = device.Execute("screen");
            Assert.Contains("rvNotification RecyclerView 4 rows", screen);
            // Row text joins title and description with a bar, and the Welcome row carries the
            // link that selecting it must open.
            Assert.Contains("[1] Welcome | Welcome! Read more at https://example.com/info", screen);
            Assert.Contains("[3] Payment reminder", screen);
            Assert.Null(device.Find("textViewCount"));
            // Row 1 is the Welcome entry, so the news web view must open on the address found in
            // its text.
            screen = device.Execute("select rvNotification 1");
            Assert.Contains("[FragmentNewsWebView]", screen);
            Assert.Contains("url: https://example.com/info", screen);
        }

        /// <summary>
        /// A pull shows what came in since the list was opened: here the lockout reset that
        /// finishes meanwhile (its two calls made as the dashboard makes them).
        /// </summary>
        [Fact]
        public async Task PullingTheListShowsNotificationsThatCameSince()
        {
            // The second argument repeats the first fragment and extends it with a Notifications
            // array holding one lockout entry for this user, so the list already has two rows
            // before the pull.
            Device device = AppDevice.Start(ApiFixture.Seed("\"RecipientName\": \"Lee Hart\" } ] },",
                "\"RecipientName\": \"Lee Hart\" } ], \"Notifications\": [ { \"NotificationQueueID\": 9401, \"Title\": \"Lockout\", \"Description\": \"Your device is in a lockout.\", \"CreateDate\": \"today-2\", \"StatusCode\": 3 } ] },"));
            // Signs in through the form on the device started above, then skips the screen shown
            // after login.
            device.Execute("type editTextemail lee.lockout@example.com");
            device.Execute("type editTextpassword " + AppDevice.Password);
            device.Execute("tap buttonLogin");
            device.Execute("tap textview_skip");
            Assert.Contains("rvNotification RecyclerView 2 rows", device.Execute("tap imageViewNotification"));

            // The reset is posted twice, matching how the dashboard calls it, with an empty
            // ServiceEvent handler attached before the calls.
            CustomerLockoutServices lockout = new CustomerLockoutServices();
            lockout.ServiceEvent += (sender, e) => { };
            await lockout.PostCustomerLockout(new CustomerLockoutModel(), AppConstant.SERVICE_TYPE);
            await lockout.PostCustomerLockout(new CustomerLockoutModel(), AppConstant.SERVICE_TYPE);
            // The new rows show up only after the pull: the list grows from two to four rows and
            // includes the reset's success text.
            string screen = device.Execute("refresh SwipeRefreshLayout");
            Assert.Contains("rvNotification RecyclerView 4 rows", screen);
            Assert.Contains("Your lockout reset was successful.", screen);
        }

        [Fact]
        public void EmptyNotificationListShowsItsOwnView()
        {
            // This account has no notifications, so the empty view is shown in place of the
            // RecyclerView, and its button leads back to Home.
            Device device = AppDevice.SignIn("pat.pending@example.com");
            device.Execute("tap imageViewNotification");
            Assert.NotNull(device.Find("llNoNotification"));
            Assert.Null(device.Find("rvNotification"));
            Assert.Contains("[HomeFragment", device.Execute("tap btnReturnHome"));
        }

        [Fact]
        public void PushPostsTheNotificationRaisesTheBadgeAndTheTokenWentOnce()
        {
            Device device = AppDevice.SignIn(Jane);
            // Leaving the dashboard and coming back before the push lets the assertion below show
            // that the token was still sent only once.
            device.Execute("menu menu_profile");
            device.Execute("menu menu_dashboard");
            // The push is posted as a system notification with id 100 and the Fenlanex title, and
            // the badge rises from 1 to 2.
            string screen = device.Execute("push NotificationTemplateId=1 NotificationId=9002 body=Your payment is due");
            Assert.Contains("notification 100: Fenlanex - Your payment is due", screen);
            Assert.Equal("2", device.Text("textViewCount"));
            // Assert.Single with a value checks that the token endpoint appears exactly once among
            // every recorded request.
            Assert.Single(ApiFixture.Requests, AppConstant.FCM_PUSH_NOTIFICATION_TOKEN);
            Assert.True(Preferences().GetBoolean(Constants.PrefIsTokenSynced, false));
        }

        /// <summary>
        /// Opening from the notification is checked both while the app is running and after back
        /// and exit have left no current activity.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OpeningANotificationLandsOnTheScreenOfItsTemplate(bool appClosed)
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("push NotificationTemplateId=11 NotificationId=9002");
            if (appClosed)
            {
                device.Execute("back");
                device.Execute("dialog positive");
                Assert.Null(device.CurrentActivity);
            }
            // Status calls are counted before the tap, so the check afterwards asks for exactly
            // one more call, whatever sign-in already made.
            int statusCalls = ApiFixture.Requests.Count(r => r == AppConstant.NOTIFICATION_STATUS);
            // Template 11 must land on the Payment screen, with no app error in the dump, in both
            // cases.
            string screen = device.Execute("notification 0");
            Assert.Contains("[PaymentHolderFragment", screen);
            Assert.Contains("textViewPaymentTitle TextView \"Payment\"", screen);
            Assert.DoesNotContain("app error", screen);
            Assert.Equal(statusCalls + 1, ApiFixture.Requests.Count(r => r == AppConstant.NOTIFICATION_STATUS));
        }

        [Fact]
        public void SettingsSwitchUnsubscribesAndShowsTheVersion()
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("menu nav_item_settings");
            Assert.Equal("1.0", device.Text("tvAppVersion"));
            // The switch starts on for this account; tapping it turns notifications off.
            Assert.True(((Android.Widget.Switch)device.Find("swtNotification")).Checked);
            device.Execute("tap swtNotification");
            device.Execute("menu nav_item_learn");
            // The subscribed flag is forced back to true before settings reopen, yet the switch is
            // still expected off, so its state on reopening must not follow this flag.
            Preferences().Edit().PutBoolean(Constants.PrefIsNotificationSubscribed, true).Apply();
            device.Execute("menu nav_item_settings");
            Assert.Contains("swtNotification Switch [ ]", device.Execute("screen"));
        }

        [Fact]
        public void ChangePasswordInSettingsSignsOutAndTheNewPasswordSignsIn()
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("menu nav_item_settings");
            device.Execute("tap llChangepassword");
            device.Execute("type etChangeNewPassword Secret125!");
            device.Execute("type etChangeCPassword Secret125!");
            device.Execute("tap btnChangepasswordSave");
            // A successful save shows its dialog, and confirming it returns to login, where only
            // the new password is then used to sign in.
            Assert.Contains("\"Password has been changed successfully.\"", device.Execute("screen"));
            Assert.Contains("== LoginActivity", device.Execute("dialog positive"));
            device.Execute("type editTextemail " + Jane);
            device.Execute("type editTextpassword Secret125!");
            Assert.Contains("[HomeFragment]", device.Execute("tap buttonLogin"));
        }

        [Fact]
        public void ContactUsFromTheDrawerSendsTheMessage()
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("menu nav_item_contact_us");
            // The email field is filled from the signed-in account; subject index 2 is a real
            // subject, unlike the placeholder at index 0.
            Assert.Equal(Jane, device.Text("etEmailContactUs"));
            device.Execute("select spinnerSubject 2");
            device.Execute("type etMessage Please call me about my bill.");
            device.Execute("tap btnFeedbackSubmit");
            string screen = device.Execute("screen");
            // After a successful send the form is reset: the spinner returns to the Select Subject
            // placeholder and the message box is empty.
            Assert.Contains("\"Thank you for contacting us. We will get back to you shortly.\"", screen);
            Assert.Contains("selected 0: \"Select Subject\"", screen);
            Assert.Contains("etMessage EditText \"\"", screen);
        }

        /// <summary>
        /// Each row gives the drawer item to open, the steps joined by bars, and the dialog text
        /// expected. "Help" is 4 characters, short of the 10-character minimum; "short" is 5, short
        /// of 8. "airplane on" cuts the connection before each of the three sends.
        /// </summary>
        [Theory]
        [InlineData("nav_item_contact_us", "select spinnerSubject 0|type etMessage Please call me about my bill.|tap btnFeedbackSubmit", "Please select subject")]
        [InlineData("nav_item_contact_us", "select spinnerSubject 2|tap btnFeedbackSubmit", "Please enter message")]
        [InlineData("nav_item_contact_us", "select spinnerSubject 2|type etMessage Help|tap btnFeedbackSubmit", "Please enter atleast 10 characters")]
        [InlineData("nav_item_settings", "tap llChangepassword|type etChangeCPassword Secret125!|tap btnChangepasswordSave", "New password can not be empty.")]
        [InlineData("nav_item_settings", "tap llChangepassword|type etChangeNewPassword short|type etChangeCPassword short|tap btnChangepasswordSave", "Password must be 8 to 40 characters long.")]
        [InlineData("nav_item_settings", "tap llChangepassword|type etChangeNewPassword Secret125!|tap btnChangepasswordSave", "Confirm password can not be empty.")]
        [InlineData("nav_item_settings", "tap llChangepassword|type etChangeNewPassword Secret125!|type etChangeCPassword Secret124!|tap btnChangepasswordSave", "Password does not match the confirm password!")]
        [InlineData("nav_item_contact_us", "airplane on|select spinnerSubject 2|type etMessage Please call me about my bill.|tap btnFeedbackSubmit", "Not connected to internet")]
        [InlineData("nav_item_settings", "airplane on|tap llChangepassword|type etChangeNewPassword Secret125!|type etChangeCPassword Secret125!|tap btnChangepasswordSave", "Not connected to internet")]
        [InlineData("nav_item_settings", "airplane on|tap swtNotification", "Not connected to internet")]
        public void ChecksStopTheFormWithTheirMessage(string menu, string steps, string message)
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("menu " + menu);
            // Only the dump from the last step is kept, since that is where the dialog must
            // appear.
            string screen = string.Empty;
            foreach (string step in steps.Split('|'))
            {
                screen = device.Execute(step);
            }
            // Carriage returns are removed so the expected newline between dialog header and
            // message matches either line ending.
            Assert.Contains("-- dialog [positive: Ok]\n  android:Message TextView \"" + message + "\"", screen.Replace("\r", string.Empty));
            // None of the contact, password or subscribe endpoints may have been called, so each
            // check stops the form before any request is sent.
            Assert.DoesNotContain(ApiFixture.Requests, r => r == AppConstant.CONTACTUS_SERVICES || r == AppConstant.CHANGE_PASSWORD || r == AppConstant.NOTIFICATION_SUBSCRIBE);
            if (menu == "nav_item_settings")
            {
                // The settings switch stays on even when the offline tap is refused.
                Assert.Contains("swtNotification Switch [x]", screen);
            }
        }

        [Fact]
        public void LearnOpensTheKnowledgePageAndBackWalksItsPages()
        {
            Device device = AppDevice.SignIn(Jane);
            // Learn loads the server's Learn page, following a link inside it moves to another
            // page, and back first returns inside the web view, then a second back leaves for
            // Home.
            Assert.Contains("webView WebView url: " + ApiFixture.BaseAddress + "/Pages/Learn", device.Execute("menu nav_item_learn"));
            device.Execute("web " + ApiFixture.BaseAddress + "/Pages/Other");
            Assert.Contains("url: " + ApiFixture.BaseAddress + "/Pages/Learn", device.Execute("back"));
            Assert.Contains("[HomeFragment]", device.Execute("back"));
        }

        [Fact]
        public void UserManualIsSavedInDownloadsAndShown()
        {
            Device device = AppDevice.SignIn(Jane);
            device.Execute("menu nav_item_user_manual");
            // The manual's saved path is shown on screen, and the file there is read from the host
            // to confirm it begins with the PDF header.
            Assert.Equal("Texas_UserManual.pdf", device.Text("textViewFileName"));
            Assert.StartsWith("%PDF", File.ReadAllText(device.Text("textViewFilePath")));
        }

        [Fact]
        public void PrivacyPolicyOpensAndItsLinksShowTheirPages()
        {
            Device device = AppDevice.SignIn(Jane);
            // The terms link replaces the page in the same web view, and back returns to the
            // privacy page.
            Assert.Contains("url: " + ApiFixture.BaseAddress + "/Pages/PrivacyPolicy", device.Execute("menu nav_item_privacy_policy"));
            Assert.Contains("url: " + ApiFixture.BaseAddress + "/Pages/TermsOfUse", device.Execute("tap textViewTermsOfUse"));
            Assert.Contains("url: " + ApiFixture.BaseAddress + "/Pages/PrivacyPolicy", device.Execute("back"));
        }

        [Fact]
        public void LogOutAsksThenReturnsToLoginAndTheNextStartDoesNotSkipIt()
        {
            Device device = AppDevice.SignIn(Jane);
            // Declining the prompt keeps Home open; only the positive answer logs out.
            Assert.Contains("\"Are you sure you want to Log out?\"", device.Execute("menu nav_item_logout"));
            Assert.Contains("[HomeFragment]", device.Execute("dialog negative"));
            device.Execute("menu nav_item_logout");
            Assert.Contains("== LoginActivity", device.Execute("dialog positive"));
            Assert.True(Preferences().GetBoolean(Constants.PrefIsLogout, false));
            // Reading with a default of true means this passes only if false was actually stored,
            // not if the key is absent.
            Assert.False(Preferences().GetBoolean(Constants.PrefIsTokenSynced, true));
            // A fresh device on the same data folder must stop at login because the logout flag is
            // set.
            device = Device.Start(typeof(SplashActivity).Assembly, Host.DataFolder);
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void ExpiredSessionThatCannotBeRenewedReturnsToLogin()
        {
            Device device = AppDevice.SignIn(Jane);
            // Restarting the API leaves the app with a session it cannot renew, so the next menu
            // action sends the user to login and sets the logout flag.
            ApiFixture.Restart();
            device.Execute("menu nav_item_settings");
            Assert.IsType<LoginActivity>(device.CurrentActivity);
            Assert.True(Preferences().GetBoolean(Constants.PrefIsLogout, false));
        }

        [Fact]
        public void BackOnHomeAsksBeforeExitAndTheSessionIsKept()
        {
            Device device = AppDevice.SignIn(Jane);
            // Declining the exit prompt stays on Home; accepting closes the app without logging
            // out, so a fresh start on the same data opens the main activity directly.
            Assert.Contains("\"Are you sure you want to exit?\"", device.Execute("back"));
            Assert.Contains("[HomeFragment]", device.Execute("dialog negative"));
            device.Execute("back");
            Assert.Contains("(app closed)", device.Execute("dialog positive"));
            device = Device.Start(typeof(SplashActivity).Assembly, Host.DataFolder);
            Assert.IsType<ActivityMain>(device.CurrentActivity);
        }

        /// <summary>
        /// Default shared preferences of the application context, where the tests read and write
        /// the Constants flags.
        /// </summary>
        private static Android.Content.ISharedPreferences Preferences() => PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
    }
}
