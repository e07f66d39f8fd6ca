/*
 * Checks library code that runs without the dashboard screens: the e-mail rule, DataLayer failure
 * reports, token and account storage in the SQLite file, and how every service reports a request
 * that gets no answer. Most tests point SharedAppDataConfig.LocalDatabasePath at a new file from
 * NewDatabasePath, so each starts with empty tables. The failure test instead swaps the connection
 * held by the DatabaseConnection singleton and puts the old one back in a finally block. The
 * no-response test stops the ApiFixture server, posts through each service in turn, and restarts
 * the server even if a post throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenlaNex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// Library paths that need no server: the e-mail rule and the local database. One class, so the
    /// tests that set the process-wide database connection run one after another.
    /// </summary>
    public class LibraryTests
    {
        [Theory]
        [InlineData("John@Example.com", true)]
        [InlineData("john@example", false)]
        public void EmailRuleIgnoresCase(string email, bool valid)
        {
            // CheckValidEmail returns null for an accepted address and the validation message
            // otherwise. An address with upper-case letters is still accepted.
            Assert.Equal(valid ? null : AppConstant.VALID_EMAIL_MESSAGE, new SignInViewModel().CheckValidEmail(email));
        }

        [Theory]
        [InlineData(false, (int)CodeDataLayer.Fetch)]
        [InlineData(true, (int)CodeException.Exception)]
        public void DataLayerReportsFailureInsteadOfThrowing(bool open, int code)
        {
            // Keeps the singleton's current connection so the finally block can restore it for the
            // tests that follow.
            DatabaseConnection connection = DatabaseConnection.Instance;
            SQLite.SQLiteConnection previous = connection.SQLiteConnection;
            // With false there is no connection at all, and the report carries the Fetch code.
            // With true, an open connection to a new empty file fails on the missing table, and
            // the report carries the Exception code.
            connection.SQLiteConnection = open ? new SQLite.SQLiteConnection(NewDatabasePath()) : null;
            List<ResponseCodeEventArgs> reports = new List<ResponseCodeEventArgs>();
            DataLayer dataLayer = new DataLayer();
            dataLayer.EventSendResponse += (sender, e) => reports.Add(e);
            try
            {
                // FetchSingle returns null in both cases instead of letting the error escape.
                Assert.Null(dataLayer.FetchSingle<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery("NoSuchTable"))));
            }
            finally
            {
                connection.SQLiteConnection = previous;
            }

            // Each failed call raises exactly one report, marked failed and carrying a non-empty
            // message.
            ResponseCodeEventArgs report = Assert.Single(reports);
            Assert.Equal((int)DbResponse.failed, report.Result);
            Assert.Equal(code, report.Code);
            Assert.False(string.IsNullOrEmpty(report.Message));
        }

        [Fact]
        public void TokenIsStoredAndReadBackFromTheDatabaseFile()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            OAuth oAuth = new OAuth();
            // Saving a second token leaves a single row in the table, holding the second token's
            // values.
            oAuth.SaveTokenDataBase(new OAuthTokenResponseModel { Access_token = "first", Refresh_token = "r1", Expires_in = 60 });
            oAuth.SaveTokenDataBase(new OAuthTokenResponseModel { Access_token = "second", Token_type = "bearer", Refresh_token = "r2", Expires_in = 3600 });

            List<ResponseCodeEventArgs> reports = new List<ResponseCodeEventArgs>();
            DataLayer dataLayer = new DataLayer();
            dataLayer.EventSendResponse += (sender, e) => reports.Add(e);
            List<OAuthTokenResponseModel> tokens = dataLayer.Fetch<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery(ConstOAuthToken.TableName)));

            OAuthTokenResponseModel token = Assert.Single(tokens);
            Assert.Equal(("second", "bearer", "r2", 3600), (token.Access_token, token.Token_type, token.Refresh_token, token.Expires_in));
            // A successful Fetch also raises exactly one report, marked success with the Fetch
            // code.
            ResponseCodeEventArgs report = Assert.Single(reports);
            Assert.Equal(((int)DbResponse.success, (int)CodeDataLayer.Fetch), (report.Result, report.Code));
        }

        /// <summary>
        /// A request that gets no response (the server is down) reaches the caller as a failure,
        /// through each service's ServiceEvent.
        /// </summary>
        [Fact]
        public async Task EachServiceReportsARequestThatGotNoResponse()
        {
            // Pairs each service with a closure that posts one empty model. Add<T> keeps the
            // service's own type, so each lambda can call that service's post method.
            List<(object Service, Func<Task> Post)> calls = new List<(object, Func<Task>)>();
            void Add<T>(T service, Func<T, Task> post) => calls.Add((service, () => post(service)));
            Add(new AppVersionServices(), s => s.PostAppVersion(new AppVersionModel(), 1));
            Add(new CalibrationMessageService(), s => s.PostCalibrationMessage(new CalibrationMessageModel(), 2));
            Add(new ChangePasswordService(), s => s.PostChangePassword(new ChangePasswordModel(), 2));
            Add(new ChangeServiceCenterService(), s => s.PostChangeServiceCenter(new ChangeServiceCenterModel(), 2));
            Add(new ContactUsServices(), s => s.PostContactUs(new ContactUsModel(), 2));
            Add(new CreateAccountServices(), s => s.PostCreateAccount(new CreateAccountModel(), 1));
            Add(new CustomerLeaseService(), s => s.PostCustomerLease(new CustomerLeaseModel(), 2));
            Add(new CustomerLockoutServices(), s => s.PostCustomerLockout(new CustomerLockoutModel(), 2));
            Add(new CustomerPreferenceServices(), s => s.PostCustomerPrefrence(new NotificationSubscribeModel(), 2));
            Add(new DashboardServices(), s => s.PostDashboard(new DashboardModel(), 2));
            Add(new DeInstallService(), s => s.PostDeinstall(new DeInstallModel(), 2));
            Add(new DeviceRemovalInformationService(), s => s.PostDeviceRemovalconfirmation(new DeviceRemovalConfirmationModel(), 2));
            Add(new ExtendLeaseServices(), s => s.PostExtendLease(new ExtendLeaseModel(), 2));
            Add(new ForgotPasswordServices(), s => s.PostForgotPassword(new ForgotPasswordModel(), 1));
            Add(new GetCustomerServices(), s => s.GetCustomerID(new GetCustomerIDModel(), 1));
            Add(new InfoTilesServices(), s => s.PostInfoTiles(new InfoTileModel(), 2));
            Add(new InsertServiceCenterService(), s => s.PostInsertServiceCenter(new InsertServiceCenterModel(), 2));
            Add(new LastShippinginfoService(), s => s.PostLastShippinginfo(new LastShippinginfoModel(), 2));
            Add(new LockoutFeeService(), s => s.PostLockoutFee(new LockoutFeeModel(), 2));
            Add(new LoginServices(), s => s.PostLoginServiceToken(new OAuth().SetLoginTokenParams("jane.doe@example.com", "Secret123!"), 1));
            Add(new NotificationStatusServices(), s => s.PostNotificationStatus(new List<NotificationStatusModel>(), 2));
            Add(new NotificationSubscribeServices(), s => s.PostNotificationSubscribe(new NotificationSubscribeModel(), 2));
            Add(new NotificationTokenServices(), s => s.PostNotificationToken(new NotificationTokenModel(), 2));
            Add(new NotificationsServices(), s => s.PostNotifications(new NotificationsModel(), 2));
            Add(new OAuthTokenServices(), s => s.PostOAuthToken(new OAuth().SetAccessTokenParams(), 1));
            Add(new PaymentServices(), s => s.PostPayment(new PaymentModel(), 2));
            Add(new ProfileServices(), s => s.PostProfile(new ProfileModel(), 2));
            Add(new RecalInformationServices(), s => s.PostRecalInformation(new RecalInformationModel(), 2));
            Add(new RecalOrderServices(), s => s.PostRecalOrder(new RecalOrderModel(), 2));
            Add(new ReportVehicleMaintenanceService(), s => s.PostReportVehicleMaintenance(new ReportVehicleMaintenanceModel(), 2));
            Add(new ResendEmailValidationServices(), s => s.PostResendEmailValidation(new ResendEmailValidationModel(), 1));
            Add(new ResetLockoutWorkorderService(), s => s.PostResetLockoutWorkorder(new ResetLockoutWorkorderModel(), 2));
            Add(new SertifiLeaseServices(), s => s.PostSertifiLease(new SertifiLeaseModel(), 2));
            Add(new SignUpServices(), s => s.PostSignUp(new SignUpModel(), 1));
            Add(new TransectionHistoryServices(), s => s.PostTransectionHistory(new TransactionHistotryModel(), 2));
            Add(new UpdateCustomerLockoutServices(), s => s.PostUpdateCustomerLockout(new UpdateCustomerLockoutModel(), 2));
            Add(new UpdateDuiContactServices(), s => s.PostDUIContact(new UpdateDuiContactModel(), 2));
            Add(new UpdateProfileAddressServices(), s => s.PutCustomerAddress(new UpdateProfileAddressModel(), 2));
            Add(new UpdatePyamentServices(), s => s.PostUpdatePyament(new UpdatePaymentModel(), 2));
            Add(new UploadDocumentService(), s => s.PostUploadDocument(new UploadDocumentsModel(), 2));
            Add(new UserManualServices(), s => s.PostUserManual(new UserManualModel(), 2));
            Add(new VehicleMaintenanceDocumentServices(), s => s.PostReportVehicleMaintenance(new VehicleMaintenanceDocumentModel(), 2));
            Add(new ViewLeaseServices(), s => s.PostLeaseDocument(new CustomerLease(), 2));
            // Collects the names of services that raised no event, or raised one without the
            // failure code and default message.
            List<string> silent = new List<string>();
            // With the server stopped, every request gets no response until the finally block
            // restarts it.
            ApiFixture.Stop();
            try
            {
                foreach ((object service, Func<Task> post) in calls)
                {
                    ServiceEventArgs outcome = null;
                    // The handler is attached by reflection because the list holds plain objects.
                    // A service with no event named ServiceEvent would make GetEvent return null
                    // and this line throw.
                    service.GetType().GetEvent("ServiceEvent").AddEventHandler(service, new EventHandler<ServiceEventArgs>((sender, e) => outcome = e));
                    await post();
                    // The outcome is checked right after the await, so the event must already have
                    // fired by then. A null outcome counts as silent, because outcome?.Result is
                    // then null, not 1.
                    if (outcome?.Result != 1 || outcome.Message != AppConstant.DEFUAULT_SERVICES_MESSAGE)
                    {
                        silent.Add(service.GetType().Name);
                    }
                }
            }
            finally
            {
                // The restart runs even when a post throws, so later tests find the server running
                // and seeded.
                ApiFixture.Restart();
            }
            // Checked after the loop, so a failure lists every silent service at once.
            Assert.Empty(silent);
        }

        [Fact]
        public void AccountWithoutAnAlertListDoesNotStopTheOthersFromBeingSaved()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            // Account 1 has no alert list at all, and account 2 has one alert with code 7. Both
            // accounts are still saved: their alert codes read "" and "7", and each gets an
            // AccountDetails row.
            new AccountDB().SaveAcccountData(SignedIn("lib-alerts", new Account { CustomerID = 1 }, new Account { CustomerID = 2, StopSignAlerts = new List<StopSignAlert> { new StopSignAlert { AlertCode = 7 } } }));

            List<Account> accounts = new DataLayer().Fetch<Account>(new Fetch(GetSelectQueryString.GetQuery("Accounts")));
            Assert.Equal("1:, 2:7", string.Join(", ", accounts.OrderBy(a => a.CustomerID).Select(a => a.CustomerID + ":" + a.StopSignAlertsCode)));
            Assert.Equal(2, new DataLayer().Fetch<AccountDetails>(new Fetch(GetSelectQueryString.GetQuery("AccountDetails"))).Count);
        }

        [Fact]
        public void NoStoredAccountDetailsGiveNoAccount()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            new AccountDB().SaveAcccountData(SignedIn("lib-details", new Account { CustomerID = 3, StopSignAlerts = new List<StopSignAlert>() }));
            // SetAccount finds the account through the AccountDetails stored for the user ID. Once
            // that table is cleared it returns null, even though the Accounts row is still there.
            Assert.Equal(3, AccountData.Instance.SetAccount("lib-details").CustomerID);

            new DataLayer().ClearTable(new ClearTabel(), "AccountDetails");
            Assert.Null(AccountData.Instance.SetAccount("lib-details"));
        }

        [Fact]
        public void DeleteReturnsTheNumberOfRowsDeleted()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            new AccountDB().SaveAcccountData(SignedIn("lib-delete", new Account { CustomerID = 4, StopSignAlerts = new List<StopSignAlert>() }, new Account { CustomerID = 5, StopSignAlerts = new List<StopSignAlert>() }));
            // After two accounts are saved, Execute returns 2, the number of Accounts rows
            // deleted.
            Assert.Equal(2, new Delete("delete from Accounts").Execute(DatabaseConnection.Instance));
        }

        [Fact]
        public void NotificationStatusDetailsTableIsCreatedAndKeepsItsRows()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            DataLayer dataLayer = new DataLayer();
            // The table is created before Save, and the fetched row keeps all three saved fields.
            dataLayer.CreateTabel<NotificationStatusDetails>(new CreateTabel());
            dataLayer.Save(new Save<NotificationStatusDetails>(new NotificationStatusDetails { NotificationID = "n1", Title = "Calibration", Body = "Due soon" }));

            NotificationStatusDetails row = Assert.Single(dataLayer.Fetch<NotificationStatusDetails>(new Fetch(GetSelectQueryString.GetQuery(ConstNotificationStatusDetails.TableName))));
            Assert.Equal(("n1", "Calibration", "Due soon"), (row.NotificationID, row.Title, row.Body));
        }

        [Fact]
        public void NotificationTokenResultWithNoListenerIsDroppedQuietly()
        {
            // The flag is process-wide and is restored in finally. The test has no assertion: it
            // passes if the call returns without throwing while no handler is attached to the view
            // model.
            Plugin.Connectivity.CrossConnectivity.NetworkOn = false;
            try
            {
                new ViewModelNotificationToken().NotificationTokenServiceCall(new NotificationTokenModel());
            }
            finally
            {
                Plugin.Connectivity.CrossConnectivity.NetworkOn = true;
            }
        }

        /// <summary>
        /// Builds the response shape that SaveAcccountData reads: the user ID together with its
        /// list of accounts.
        /// </summary>
        private static DashboardResponseModel SignedIn(string userID, params Account[] accounts)
        {
            return new DashboardResponseModel { AuthenticateUserResponse = new AuthenticateAppUserResponse { UserID = userID, Accounts = accounts.ToList() } };
        }

        /// <summary>
        /// Returns a unique file name in the shared temp test folder, creating the folder first so
        /// the database file can be opened there.
        /// </summary>
        private static string NewDatabasePath()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + ".db3");
        }
    }
}
