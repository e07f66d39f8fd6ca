/*
 * Drives the app through a Device with text commands such as "type", "tap", "dialog", "menu",
 * "launch" and "airplane", and checks the screen text each command returns, the current activity
 * or a view's text. Each test starts its own device through AppDevice.Start, which may be given a
 * rewritten seed file. Airplane mode, the API fixture and Console.Out are shared by the whole
 * process, so each test that changes them puts them back in a finally block before later tests
 * run. The Seed helper builds a seed whose AppVersion values set which update prompt appears at
 * the start.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using StandIn;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// The start and the jobs before sign-in, run on the device against the replacement API: sign
    /// in, remember me, stay signed in, e-mail verification, forced password change, forgot
    /// password, customer ID recovery, sign up, get a quote, the welcome screen and the tutorial.
    /// </summary>
    public class AccountAccessTests
    {
        /// <summary>
        /// With Latest 3.0 and Minimum 1.0 the start offers an optional "Update Available" prompt.
        /// With Minimum raised to 2.0 the same start shows "Update Required" instead.
        /// </summary>
        [Fact]
        public void TheStartOffersAnUpdateWaitsForTheVersionCheckAndBlocksAForcedUpdate()
        {
            Device device = AppDevice.Start(Seed("3.0", "1.0"));
            Assert.Contains("\"Update Available\"", device.Execute("screen"));
            device.Execute("dialog negative");
            device.Execute("back");
            // Airplane mode flips a network flag that every device reads, so it is switched back
            // off in finally even when an assertion fails.
            device.Execute("airplane on");
            try
            {
                Assert.Contains("\"Not connected to internet\"", device.Execute("launch"));
                // Retrying while offline shows the same message and keeps the splash screen, so
                // the start cannot go on without the version check.
                Assert.Contains("\"Not connected to internet\"", device.Execute("dialog positive"));
                Assert.Equal("SplashActivity", device.CurrentActivity.GetType().Name);
            }
            finally
            {
                device.Execute("airplane off");
            }
            // With the network back, the retry runs the version check again and the optional
            // prompt returns. Declining that prompt continues to login.
            Assert.Contains("\"Update Available\"", device.Execute("dialog positive"));
            Assert.Contains("== LoginActivity", device.Execute("dialog negative"));

            device = AppDevice.Start(Seed("3.0", "2.0"));
            Assert.Contains("\"Update Required\"", device.Execute("screen"));
            // Accepting a forced update opens the store page and leaves no current activity, so
            // the app cannot be used without updating.
            Assert.Contains("VIEW " + ApiFixture.BaseAddress + "/Pages/AppStore", device.Execute("dialog positive"));
            Assert.Null(device.CurrentActivity);
        }

        [Fact]
        public void TheStartReportsAServerItCannotReachAndRetries()
        {
            Device device = AppDevice.Start();
            // The API fixture is shared by every test, so Restart runs in finally. The retry after
            // it must then reach the server and go on to login.
            ApiFixture.Stop();
            try
            {
                Assert.Contains("\"Something went wrong!\"", device.Execute("launch"));
            }
            finally
            {
                ApiFixture.Restart();
            }
            Assert.Contains("== LoginActivity", device.Execute("dialog positive"));
        }

        [Fact]
        public void SignInRemembersTheUserAndStaysSignedInAcrossStarts()
        {
            Device device = AppDevice.Start();
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);

            // The address has no domain part, so the app shows the validation message on screen.
            // Only the next address is complete enough to sign in.
            device.Execute("type editTextemail jane.doe");
            device.Execute("type editTextpassword " + AppDevice.Password);
            Assert.Equal("Please enter a valid email address.", device.Text("textViewError"));

            device.Execute("type editTextemail jane.doe@example.com");
            device.Execute("tap rememberMeCheckBox");
            Assert.Contains("ActivityGetStarted", device.Execute("tap buttonLogin"));
            Assert.Contains("HomeFragment", device.Execute("tap textview_skip"));
            // Remember me keeps the e-mail address for later starts but must never write the
            // password into the stored preferences.
            Assert.DoesNotContain(AppDevice.Password, AppDevice.Preferences());

            // A new Device on the same data folder acts as a relaunch. The saved sign-in goes
            // straight to ActivityMain and skips the login screen.
            device = Device.Start(typeof(FenlaNex.Droid.SplashActivity).Assembly, Host.DataFolder);
            Assert.Equal("ActivityMain", device.CurrentActivity.GetType().Name);

            device.Execute("menu nav_item_logout");
            device.Execute("dialog positive");
            // After logout with remember me on, both fields are filled in again.
            Assert.Equal("jane.doe@example.com", device.Text("editTextemail"));
            Assert.Equal(AppDevice.Password, device.Text("editTextpassword"));

            // Unticking remember me before signing in means the next logout leaves the e-mail
            // field empty.
            device.Execute("tap rememberMeCheckBox");
            device.Execute("tap buttonLogin");
            device.Execute("menu nav_item_logout");
            device.Execute("dialog positive");
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);
            Assert.Equal(string.Empty, device.Text("editTextemail"));
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void UnverifiedEmailOffersToResendTheVerification()
        {
            Device device = AppDevice.SignIn("vic.unverified@example.com");
            // A user whose e-mail is not yet validated is stopped by this dialog instead of
            // reaching the welcome screen.
            Assert.Contains("-- dialog DialogFragmentVerifyEmail", device.Screen());

            device.Execute("tap buttonDialogAction");
            Assert.Null(device.CurrentDialog);
            Assert.Equal("A verification e-mail has been sent to vic.unverified@example.com.", device.Text("textViewError"));
        }

        [Fact]
        public void RequiredPasswordChangeReturnsToLoginAndTheNewPasswordWorks()
        {
            // This user must change the password before going on. After the reset the app returns
            // to login, and only the new password is then used to sign in.
            Device device = AppDevice.SignIn("kim.change@example.com", "TempPass1!");
            Assert.Equal("ChangePasswordActivity", device.CurrentActivity.GetType().Name);

            device.Execute("type editTextNewPassword NewPass12!");
            device.Execute("type editTextConfirmPassword NewPass12!");
            Assert.Contains("Your password reset is successful.", device.Execute("tap buttonReset"));
            Assert.DoesNotContain("NewPass12!", AppDevice.Preferences());
            device.Execute("tap imageViewDialogClose");
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);

            device.Execute("type editTextemail kim.change@example.com");
            device.Execute("type editTextpassword NewPass12!");
            Assert.Contains("ActivityGetStarted", device.Execute("tap buttonLogin"));
        }

        [Fact]
        public void ForgotPasswordSendsTheEmailAndReturnsToLogin()
        {
            Device device = AppDevice.Start();
            device.Execute("type editTextemail jane.doe@example.com");
            device.Execute("tap textViewForgotpassword");
            // The address typed on login is carried over to the forgot-password screen.
            Assert.Equal("jane.doe@example.com", device.Text("editTextEmail"));

            Assert.Contains("-- dialog DialogFragmentEmailSent", device.Execute("tap btnSend"));
            device.Execute("tap imageViewDialogClose");
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void RecoveringTheCustomerIdShowsWhereItWasSentThenSignUp()
        {
            Device device = AppDevice.Start();
            device.Execute("tap textViewsignUp");
            device.Execute("tap btnCuid");
            device.Execute("type editTextEmail jane.doe@example.com");

            string screen = device.Execute("tap btnSend");
            Assert.Contains("\"Customer ID Sent\"", screen);
            Assert.Contains("Your customer ID has been sent to jane.doe@example.com", screen);
            device.Execute("dialog positive");
            Assert.Equal("SignUpActivity", device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public async Task SignUpCreatesAnAccountTheNewUserSignsInWith()
        {
            Device device = AppDevice.Start();
            device.Execute("tap textViewsignUp");
            device.Execute("type editTextCustomerId 200101");
            device.Execute("type editTextDob 04/12/1985");
            device.Execute("tap buttonSignUp");
            Assert.Equal("CreateAccountActivity", device.CurrentActivity.GetType().Name);
            // Start over discards the customer-id identification and empties the first form.
            device.Execute("tap textViewStartOver");
            Assert.Equal(string.Empty, device.Text("editTextCustomerId"));

            // The second try identifies by last four of SSN with billing zip, the other route
            // Store.Identify accepts.
            device.Execute("type editTextSSN 8765");
            device.Execute("type editTextBillingzipcode 98101");
            device.Execute("tap buttonSignUp");
            device.Execute("type editTextEmail new.user@example.com");
            device.Execute("type editTextpassword NewUser1!");
            device.Execute("type editTextComfirmPassword NewUser1!");
            // The verification link is read from console output captured while the account is
            // created. Console.Out is process-wide, so it is restored in finally.
            TextWriter console = Console.Out;
            StringWriter mail = new StringWriter();
            Console.SetOut(mail);
            try
            {
                Assert.Contains("Account created successfully.", device.Execute("tap buttonCreateAccount"));
            }
            finally
            {
                Console.SetOut(console);
            }
            device.Execute("dialog positive");
            Assert.Equal("LoginActivity", device.CurrentActivity.GetType().Name);

            // The user opens the link the server mailed.
            using (HttpClient client = new HttpClient())
            {
                (await client.GetAsync(Regex.Match(mail.ToString(), @"http\S+/Verify/\d+").Value)).EnsureSuccessStatusCode();
            }
            // Signing in only succeeds after the mailed verification link has been opened.
            device.Execute("type editTextemail new.user@example.com");
            device.Execute("type editTextpassword NewUser1!");
            Assert.Contains("ActivityGetStarted", device.Execute("tap buttonLogin"));
        }

        [Fact]
        public void GetAQuoteOpensTheQuotePage()
        {
            Device device = AppDevice.Start();
            string screen = device.Execute("tap getaquote_tv");
            Assert.Contains("outside the app: android.intent.action.VIEW https://www.quote-portal.example/mobileapp-quote/", screen);
        }

        [Fact]
        public void WelcomeScreenRunsTheTutorialAndTheDrawerReopensIt()
        {
            Device device = AppDevice.Start();
            device.Execute("type editTextemail jane.doe@example.com");
            device.Execute("type editTextpassword " + AppDevice.Password);
            device.Execute("tap buttonLogin");
            device.Execute("tap button_get_started");
            Assert.Equal("Home Screen", device.Text("tvTitle"));
            // Page 1 is "Home Screen"; eight taps of Next, for pages 2 to 9, reach the last page,
            // "Get Started".
            for (int page = 2; page <= 9; page++)
            {
                device.Execute("tap buttonNext");
            }
            Assert.Equal("Get Started", device.Text("tvTitle"));
            Assert.Contains("HomeFragment", device.Execute("tap buttonDone"));

            // The main activity is kept so the test can check that skipping the tutorial returns
            // to this same instance and does not build a new one.
            Android.App.Activity main = device.CurrentActivity;
            device.Execute("menu app_tutorial");
            Assert.Equal("ActivityTutorial", device.CurrentActivity.GetType().Name);
            device.Execute("tap textViewSkip");
            Assert.Same(main, device.CurrentActivity);
        }

        /// <summary>
        /// Each case is a list of commands split on '|'. Only the screen after the last command is
        /// checked for the message. The cases cover an empty or malformed e-mail, a password that
        /// is too short or wrong, no network, a future birth date, an 11-digit customer id and
        /// unequal passwords.
        /// </summary>
        [Theory]
        [InlineData("type editTextpassword Secret123!|tap buttonLogin", "Email can not be empty.")]
        [InlineData("type editTextpassword Secret123!|type editTextemail jane.doe|tap buttonLogin", "Please enter a valid email address.")]
        [InlineData("type editTextpassword abc12|type editTextemail jane.doe@example.com|tap buttonLogin", "Password must be 8 to 40 characters long.")]
        [InlineData("type editTextpassword Wrong1234!|type editTextemail jane.doe@example.com|tap buttonLogin", "The user name or password is incorrect.")]
        [InlineData("type editTextpassword Secret123!|type editTextemail jane.doe@example.com|airplane on|tap buttonLogin", "Not connected to internet")]
        [InlineData("tap textViewsignUp|type editTextCustomerId 200101|type editTextDob 12/31/2099|tap buttonSignUp", "Input date is not valid. Please enter correct date.")]
        [InlineData("tap textViewsignUp|type editTextCustomerId 20010100000|type editTextDob 04/12/1985|tap buttonSignUp", "Please enter customer id")]
        [InlineData("tap textViewsignUp|type editTextCustomerId 200101|type editTextDob 04/12/1985|tap buttonSignUp|type editTextpassword NewUser1!|type editTextComfirmPassword NewUser2!|tap buttonCreateAccount", "Password does not match the confirm password!")]
        public void ChecksShowTheirMessage(string commands, string message)
        {
            Device device = AppDevice.Start();
            string screen = string.Empty;
            foreach (string command in commands.Split('|'))
            {
                screen = device.Execute(command);
            }
            Assert.Contains(message, screen);
        }

        /// <summary>
        /// Writes a copy of seed.json with the given AppVersion.Latest and Minimum and returns its path.
        /// </summary>
        private static string Seed(string latest, string minimum)
        {
            // Seed("3.0", "1.0") turns the default "Latest": "1.0", "Minimum": "1.0" pair into
            // "Latest": "3.0", "Minimum": "1.0" in a copied seed file.
            return ApiFixture.Seed("\"Latest\": \"1.0\", \"Minimum\": \"1.0\"", "\"Latest\": \"" + latest + "\", \"Minimum\": \"" + minimum + "\"");
        }
    }
}
