/*
 * Tests the dashboard in two layers. Most tests sign a seeded account in through the app's login
 * screen on the device, drive the screen with text commands, and read back texts, dialogs,
 * outgoing intents and the API paths that ApiFixture recorded. Each seeded account stands for one
 * account state, so the e-mail chosen decides which status, action cards and dialogs appear.
 * Because SignIn restarts the API, ApiFixture.Requests holds only the calls of the current test.
 * The last tests call ViewModelDashboard directly with hand-built accounts or an app-level token,
 * and check the action-card rules, the active-user rule, a failing info-tile call and the
 * fifteen-minute lockout wait.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenlaNex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// The dashboard's jobs run on the device against the replacement API (status, tiles, call and
    /// directions, calibration, lockout reset, signing and viewing the lease); then the rules the
    /// dashboard rests on, through the library's ViewModelDashboard.
    /// </summary>
    public class DashboardTests
    {
        [Fact]
        public void DashboardShowsStatusServiceCenterAndTilesAndRefreshes()
        {
            // An account in good standing gets the calibration title, its service center and info
            // tiles, and no action-needed card.
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            Assert.Equal("Good Standing", device.Text("tvStatus"));
            Assert.Equal("Next Calibration", device.Text("tvServiceDateTitle"));
            Assert.Equal("Dallas Interlock Center", device.Text("tvCenterName"));
            Assert.Contains("How to prepare for your calibration appointment.", device.Execute("screen"));
            Assert.Null(device.Find("cvActionNeeded"));

            // The refresh command on the SwipeRefreshLayout reloads the dashboard. With airplane
            // mode on, the same refresh reports the offline message, and the device logs no
            // errors.
            Assert.Contains("Good Standing", device.Execute("refresh SwipeRefreshLayout"));
            device.Execute("airplane on");
            Assert.Contains("Not connected to internet", device.Execute("refresh SwipeRefreshLayout"));
            Assert.Empty(device.Errors);
        }

        [Theory]
        [InlineData("sam.inactive@example.com", "Action Needed", "Payment Overdue", "DialogFragmentNotActive")]
        [InlineData("pat.pending@example.com", "Action Needed", "Schedule Installation", null)]
        [InlineData("lee.lockout@example.com", "Action Needed", "Reset Lockout", null)]
        [InlineData("cal.due@example.com", "Action Needed", "Calibration Past Due", "DialogFragmentColdWeatherNotice")]
        [InlineData("una.unsigned@example.com", "Action Needed", "Lease Not Signed", null)]
        public void EachAccountStateGetsItsStatusActionAndDialog(string email, string status, string firstAction, string dialog)
        {
            // Each row gives a seeded account, its expected status, the name of its first action
            // card, and the dialog shown right after sign-in (null means no dialog).
            StandIn.Device device = AppDevice.SignIn(email);
            // A dialog appears on arrival exactly when the row names one, and it has to be closed
            // before the dashboard underneath can be read.
            Assert.Equal(dialog != null, device.Execute("screen").Contains("-- dialog " + dialog));
            if (dialog != null)
            {
                // The not-active dialog is dismissed through its action button; every other dialog
                // is dismissed through its close image.
                device.Execute("tap " + (dialog == "DialogFragmentNotActive" ? "buttonDialogAction" : "imageViewDialogClose"));
            }
            Assert.Equal(status, device.Text("tvStatus"));
            Assert.Equal(firstAction, device.Text("textViewActionName"));
            // An inactive account loses the service-date, lockout and maintenance tiles.
            Assert.Equal(dialog == "DialogFragmentNotActive", device.Find("cvServiceDate") == null);
        }

        [Fact]
        public void InfoTileOpensItsArticleAndDeviceRemovalTileOpensDeviceRemoval()
        {
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            // The first info tile opens its article in a web-view fragment at the article's path.
            // Going back returns to the dashboard, so the second tile can be selected and open the
            // device-removal screen.
            string screen = device.Execute("select rvNews 0");
            Assert.Contains("FragmentNewsWebView", screen);
            Assert.Contains("/Pages/CalibrationTips", screen);

            device.Execute("back");
            Assert.Contains("DeInstallFragment", device.Execute("select rvNews 1"));
        }

        [Fact]
        public void CallAndDirectionsLeaveTheAppWithTheCenterDigitsAndAddress()
        {
            StandIn.Device device = AppDevice.SignIn("pat.pending@example.com");
            // The dial intent carries the center's phone number as bare digits, and the directions
            // query joins the address parts with '+'. The schedule-installation dialog's button
            // then dials a number different from the center's.
            Assert.Contains("tel:8175550112", device.Execute("tap llCall"));
            Assert.Contains("google.navigation:q=300 Main St+Fort Worth+, TX+ 76102", device.Execute("tap llDirection"));

            Assert.Contains("DialogFragmentScheduleInstallation", device.Execute("select rvActionnNeeded 0"));
            Assert.Contains("tel:8005550199", device.Execute("tap buttonDialogAction"));
        }

        [Fact]
        public void PendingInstallTileOpensTheScheduleInstallationDialog()
        {
            StandIn.Device device = AppDevice.SignIn("pat.pending@example.com");
            // With installation still pending, the service-date tile shows an installation title
            // and a prompt instead of a date, and tapping it opens the scheduling dialog.
            Assert.Equal("Installation Date", device.Text("tvServiceDateTitle"));
            Assert.Equal("Schedule now", device.Text("tvServiceDate"));
            Assert.Contains("-- dialog DialogFragmentScheduleInstallation", device.Execute("tap cvServiceDate"));
        }

        [Fact]
        public void ServiceDateTileShowsTheCalibrationMessage()
        {
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            string screen = device.Execute("tap cvServiceDate");
            Assert.Contains("DialogFragmentServiceDate", screen);
            // The expected date is today plus 20 days in invariant MM/dd/yyyy, so the seeded
            // calibration date is relative to the run day. The recorded /CalibrationMessage
            // request shows that the message text came from the server.
            Assert.Equal("Your next calibration is due on " + DateTime.Today.AddDays(20).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + ".", device.Text("textViewDialogMessage"));
            Assert.Contains("/CalibrationMessage", ApiFixture.Requests);

            device.Execute("tap imageViewDialogClose");
            Assert.Null(device.CurrentDialog);
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// A calibration past due with a work order opens its review, with the call to the service
        /// center, from the REVIEW card and from the service-date tile.
        /// </summary>
        [Theory]
        [InlineData("select rvActionnNeeded 0")]
        [InlineData("tap cvServiceDate")]
        public void PastDueCalibrationWithAWorkOrderShowsTheReview(string open)
        {
            // Both ways in, the action card and the service-date tile, must open the same dialog.
            // The message joins three parts with "\n": the due date three days back, the lockout
            // notice, and the call instruction naming the default center, whose number the button
            // dials.
            StandIn.Device device = AppDevice.SignIn("rae.review@example.com");
            Assert.Contains("-- dialog DialogFragmentServiceDate", device.Execute(open));
            Assert.Equal("Your calibration was due on " + DateTime.Today.AddDays(-3).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)
                + ".\nYour equipment is locked out.\nYour calibration unit has been sent. Clicking on the link below will call your default service center, Dallas Interlock Center, so that you can speak with them about completing your calibration.",
                device.Text("textViewDialogMessage"));
            Assert.Contains("tel:2145550111", device.Execute("tap buttonDialogAction"));
        }

        [Fact]
        public void OrderOnTheFirstCardOrdersAndASecondCardIsNotYetOpen()
        {
            // This account first shows the cold-weather dialog, which is closed before the cards
            // are used. Card 1 is maintenance that is not yet open, and its button only dismisses
            // the message.
            StandIn.Device device = AppDevice.SignIn("cal.due@example.com");
            device.Execute("tap imageViewDialogClose");
            device.Execute("select rvActionnNeeded 1");
            Assert.Equal("Vehicle maintenance is due but is not yet open for reservations.", device.Text("textViewDialogMessage"));
            device.Execute("tap buttonDialogAction");

            // Card 0 places the calibration order through /RecalOrder. Its message carries a date
            // eight days ahead in "ddd, MMM dd" form, and afterwards the status reads Good
            // Standing.
            string screen = device.Execute("select rvActionnNeeded 0");
            Assert.Contains("DialogFragmentCalibrationServiceOrder", screen);
            Assert.Contains("/RecalOrder", ApiFixture.Requests);
            Assert.Contains(DateTime.Today.AddDays(8).ToString("ddd, MMM dd", System.Globalization.CultureInfo.InvariantCulture), device.Text("textViewDialogMessage"));
            Assert.Contains("tel:2145550111", device.Execute("tap buttonDialogAction"));
            Assert.Equal("Good Standing", device.Text("tvStatus"));
        }

        [Fact]
        public void LockoutResetGoesInProgressThenWaitsThenSucceeds()
        {
            // Confirming the $75 reset turns the first card into "in progress". Reopening the card
            // shows the wait message, and the prefix stops at the digit "1" so the exact minutes
            // left need not be pinned.
            StandIn.Device device = AppDevice.SignIn("lee.lockout@example.com");
            device.Execute("select rvActionnNeeded 0");
            Assert.Contains("$75", device.Text("textViewDialogMessage"));
            device.Execute("tap buttonDialogAction");
            Assert.Equal("Reset lockout in progress", device.Text("textViewActionName"));

            device.Execute("select rvActionnNeeded 0");
            Assert.StartsWith("Your lockout reset request is in progress. Please wait for 1", device.Text("textViewDialogMessage"));

            // The same account on a new install has no wait stored: Refresh finds the reset done.
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests", "device-" + Guid.NewGuid().ToString("N"));
            // The device is started directly instead of through AppDevice.SignIn, which would
            // restart the API and erase the reset request just made. The new data folder carries
            // no stored wait, so this sign-in finds the reset done and the account back in good
            // standing.
            device = StandIn.Device.Start(typeof(FenlaNex.Droid.SplashActivity).Assembly, folder);
            device.Execute("type editTextemail lee.lockout@example.com");
            device.Execute("type editTextpassword " + AppDevice.Password);
            device.Execute("tap buttonLogin");
            device.Execute("tap textview_skip");
            Assert.Contains("DialogFragmentResetLockoutSuccess", device.Execute("select rvActionnNeeded 0"));
            device.Execute("tap imageViewDialogClose");
            Assert.Equal("Good Standing", device.Text("tvStatus"));
        }

        [Fact]
        public void IneligibleLockoutGetsTheContactSupportDialog()
        {
            // The second card of the ineligible account opens the contact-support dialog. No
            // /LockoutFee request is recorded, so the fee is never looked up for it.
            StandIn.Device device = AppDevice.SignIn("ivy.ineligible@example.com");
            Assert.Contains("DialogFragmentResetLockoutEligibility", device.Execute("select rvActionnNeeded 1"));
            Assert.Equal("Kindly contact support to resolve this.", device.Text("textViewDialogSubMessage"));
            Assert.DoesNotContain("/LockoutFee", ApiFixture.Requests);
        }

        [Fact]
        public void LegacyLockoutOrdersAResetWorkOrderOnce()
        {
            // The legacy order card quotes $95, and confirming it records
            // /CreateResetLockoutWorkorder. A second tap shows the legacy in-progress message
            // instead of the ordered dialog.
            StandIn.Device device = AppDevice.SignIn("leo.legacy@example.com");
            device.Execute("tap cvOrderLockout");
            Assert.Contains("$95", device.Text("textViewDialogMessage"));
            Assert.Contains("DialogFragmentLockoutResetOrdered", device.Execute("tap buttonDialogAction"));
            Assert.Contains("/CreateResetLockoutWorkorder", ApiFixture.Requests);
            device.Execute("tap imageViewDialogClose");

            device.Execute("tap cvOrderLockout");
            Assert.Equal(AppConstant.RESET_LOCKOUT_INPROGRESS_LEGACY, device.Text("textViewDialogMessage"));
        }

        [Fact]
        public void SigningTheLeaseReturnsToTheDashboardAndTheServerRecordsIt()
        {
            StandIn.Device device = AppDevice.SignIn("una.unsigned@example.com");
            device.Execute("select rvActionnNeeded 0");
            // The lease card opens a web view at the hosted signing URL.
            string url = ((Android.Webkit.WebView)device.Find("webView")).Url;
            Assert.Contains("/Hosted/Sign/", url);

            // Loading the URL followed by /home.aspx returns the app to HomeFragment with the
            // signed-lease message and no action-needed card. The server records that path as
            // well.
            string screen = device.Execute("web " + url + "/home.aspx");
            Assert.Contains("HomeFragment", screen);
            Assert.Contains(AppConstant.SUCCESS_SIGN_LEASE, screen);
            Assert.Null(device.Find("cvActionNeeded"));
            Assert.Contains(new Uri(url).AbsolutePath + "/home.aspx", ApiFixture.Requests);
        }

        [Fact]
        public void LeaseAgreementFromTheDrawerSavesAndShowsThePdf()
        {
            StandIn.Device device = AppDevice.SignIn("jane.doe@example.com");
            // The drawer's lease item fetches /LeaseDocument, saves it to the file path shown on
            // screen, and renders each page as a bitmap.
            string screen = device.Execute("menu lease_agreement");
            Assert.Contains("PDFFragment", screen);
            Assert.Contains("/LeaseDocument", ApiFixture.Requests);
            Assert.True(File.Exists(device.Text("textViewFilePath")));
            // The API's lease agreement has two US Letter pages.
            Assert.Equal(2, screen.Split("imageViewPdfPage ImageView bitmap 612x792").Length - 1);
        }

        /// <summary>
        /// Action cards as "Id Button" from the account's alert codes, lockout status, device type,
        /// customer status, work order and calibration date (days from today), and the minutes since
        /// the lease was signed (-1: never).
        /// </summary>
        [Theory]
        [InlineData("2", -1, 813, 503, "Active", false, 20, -1, "1 PAY")]
        [InlineData("3", -1, 813, 503, "Active", false, 20, -1, "2 SIGN")]
        [InlineData("3", -1, 813, 503, "Active", false, 20, 1, "")]
        [InlineData("3", -1, 813, 503, "Active", false, 20, 3, "2 SIGN")]
        [InlineData("4", -1, 813, 503, "Active", false, 20, -1, "11 EXTEND")]
        [InlineData("6", -1, 813, 503, "Active", false, 20, -1, "14 SUPPORT")]
        [InlineData("7", -1, 813, 503, "Active", false, -2, -1, "10 ORDER")]
        [InlineData("7", -1, 813, 503, "Active", true, -2, -1, "5 REVIEW")]
        [InlineData("7", -1, 813, 503, "Active", true, 0, -1, "9 CALL")]
        [InlineData("", 0, 813, 503, "Active", false, 20, -1, "3 RESET")]
        [InlineData("", 0, 813, 505, "Terminated", false, 20, -1, "")]
        [InlineData("", 1, 813, 503, "Active", false, 20, -1, "6 REFRESH")]
        [InlineData("", 3, 813, 503, "Active", false, 20, -1, "8 SUPPORT")]
        [InlineData("", 0, 812, 503, "Active", false, 20, -1, "")]
        [InlineData("", -1, 813, 501, "Pending", false, 20, -1, "13 SCHEDULE")]
        public void ActionsFollowAlertsLockoutAndStatus(string alerts, int lockoutStatus, int deviceType, int statusCode, string status, bool workOrder, int calibrationDays, int signedMinutesAgo, string expected)
        {
            // The view model is filled by hand, so isActionNeeded sees only these fields;
            // IsOriginalLeaseReceived is true in every row. DateTimeSignLease is empty for never,
            // and otherwise the round-trip "o" string of now minus the given minutes.
            ViewModelDashboard viewModel = new ViewModelDashboard
            {
                account = new Account { StopSignAlertsCode = alerts, ResetLockoutStatus = lockoutStatus, DeviceType = deviceType, CustomerStatusCode = statusCode, CustomerStatus = status, NextCalibrationDate = DateTime.Today.AddDays(calibrationDays) },
                authenticateUserResponse = new AuthenticateAppUserResponse { IsOriginalLeaseReceived = true },
                WorkOrderAvailable = workOrder,
                DateTimeSignLease = signedMinutesAgo < 0 ? string.Empty : DateTime.Now.AddMinutes(-signedMinutesAgo).ToString("o")
            };

            // Builds DashboardActionModels from the fields set above.
            viewModel.isActionNeeded();

            // Cards join as "Id Action". Alert 3 signed 1 minute ago gives no card, but signed 3
            // minutes ago gives "2 SIGN". Alert 7 two days past due gives ORDER without a work
            // order and REVIEW with one, and CALL when due today. Lockout 0 on device type 813
            // gives RESET, but nothing on type 812 or for a terminated account.
            Assert.Equal(expected, string.Join(", ", viewModel.DashboardActionModels.Select(a => a.Id + " " + a.Action)));
            // Among these rows only status code 503 counts as active.
            Assert.Equal(statusCode == 503, viewModel.IsActiveUser());
        }

        /// <summary>
        /// A failed info-tile call (here a 204: the app-level token names no user) still reaches the
        /// screen, which goes on with the next call of the dashboard's chain.
        /// </summary>
        [Fact]
        public async Task FailedInfoTileCallIsReported()
        {
            // Uses only the app-level token, so the info-tile call gets a 204 and reports a
            // failure.
            ApiFixture.UseNewDatabase();
            OAuthTokenViewModel tokenViewModel = new OAuthTokenViewModel();
            TaskCompletionSource<OperationEventArgs> tokenDone = new TaskCompletionSource<OperationEventArgs>();
            tokenViewModel.OperationEvent += (sender, e) => tokenDone.TrySetResult(e);
            tokenViewModel.GetOAuthTokenAsync(AppConstant.GETTOKEN);
            Assert.Equal(0, (await tokenDone.Task.WaitAsync(TimeSpan.FromSeconds(15))).Result);

            ViewModelDashboard viewModel = new ViewModelDashboard();
            TaskCompletionSource<DashbordOpeartaionEventArgs> done = new TaskCompletionSource<DashbordOpeartaionEventArgs>();
            viewModel.OpeartaionEvent += (sender, e) => done.TrySetResult(e);
            viewModel.InfoTilesServiceCallAsync();
            DashbordOpeartaionEventArgs result = await done.Task.WaitAsync(TimeSpan.FromSeconds(15));

            // The event carries failure 1, the INFO_TILES service code and the invalid-user
            // message together, so the screen can tell which call of the chain failed.
            Assert.Equal((1, (int)APIConstant.INFO_TILES, AppConstant.INVALID_USER), (result.Result, result.ServiceNameCode, result.Message));
        }

        [Theory]
        [InlineData(0, "14")]
        [InlineData(-10, "4")]
        [InlineData(-16, null)]
        public void LockoutRefreshWaitsFifteenMinutes(int minutesFromNow, string remaining)
        {
            // Returns the minutes still to wait as a string, or null once the fifteen minutes are
            // over. Traced with the extra second subtracted: a start just now leaves about 14m58s,
            // giving "14"; ten minutes ago leaves "4"; sixteen minutes ago gives null. The
            // expected values show the count is whole minutes, rounded down.
            Assert.Equal(remaining, new ViewModelDashboard().IsWithinFifteenMinutes(DateTime.Now.AddMinutes(minutesFromNow).AddSeconds(-1).ToString()));
        }
    }
}
