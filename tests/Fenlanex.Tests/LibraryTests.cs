using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            Assert.Equal(valid ? null : AppConstant.VALID_EMAIL_MESSAGE, new SignInViewModel().CheckValidEmail(email));
        }

        [Theory]
        [InlineData(false, (int)CodeDataLayer.Fetch)]
        [InlineData(true, (int)CodeException.Exception)]
        public void DataLayerReportsFailureInsteadOfThrowing(bool open, int code)
        {
            DatabaseConnection connection = DatabaseConnection.Instance;
            SQLite.SQLiteConnection previous = connection.SQLiteConnection;
            connection.SQLiteConnection = open ? new SQLite.SQLiteConnection(NewDatabasePath()) : null;
            List<ResponseCodeEventArgs> reports = new List<ResponseCodeEventArgs>();
            DataLayer dataLayer = new DataLayer();
            dataLayer.EventSendResponse += (sender, e) => reports.Add(e);
            try
            {
                Assert.Null(dataLayer.FetchSingle<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery("NoSuchTable"))));
            }
            finally
            {
                connection.SQLiteConnection = previous;
            }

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
            oAuth.SaveTokenDataBase(new OAuthTokenResponseModel { Access_token = "first", Refresh_token = "r1", Expires_in = 60 });
            oAuth.SaveTokenDataBase(new OAuthTokenResponseModel { Access_token = "second", Token_type = "bearer", Refresh_token = "r2", Expires_in = 3600 });

            List<ResponseCodeEventArgs> reports = new List<ResponseCodeEventArgs>();
            DataLayer dataLayer = new DataLayer();
            dataLayer.EventSendResponse += (sender, e) => reports.Add(e);
            List<OAuthTokenResponseModel> tokens = dataLayer.Fetch<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery(ConstOAuthToken.TableName)));

            OAuthTokenResponseModel token = Assert.Single(tokens);
            Assert.Equal(("second", "bearer", "r2", 3600), (token.Access_token, token.Token_type, token.Refresh_token, token.Expires_in));
            ResponseCodeEventArgs report = Assert.Single(reports);
            Assert.Equal(((int)DbResponse.success, (int)CodeDataLayer.Fetch), (report.Result, report.Code));
        }

        [Fact]
        public void AccountWithoutAnAlertListDoesNotStopTheOthersFromBeingSaved()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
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
            Assert.Equal(3, AccountData.Instance.SetAccount("lib-details").CustomerID);

            new DataLayer().ClearTable(new ClearTabel(), "AccountDetails");
            Assert.Null(AccountData.Instance.SetAccount("lib-details"));
        }

        [Fact]
        public void DeleteReturnsTheNumberOfRowsDeleted()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            new AccountDB().SaveAcccountData(SignedIn("lib-delete", new Account { CustomerID = 4, StopSignAlerts = new List<StopSignAlert>() }, new Account { CustomerID = 5, StopSignAlerts = new List<StopSignAlert>() }));
            Assert.Equal(2, new Delete("delete from Accounts").Execute(DatabaseConnection.Instance));
        }

        [Fact]
        public void NotificationStatusDetailsTableIsCreatedAndKeepsItsRows()
        {
            SharedAppDataConfig.LocalDatabasePath = NewDatabasePath();
            DataLayer dataLayer = new DataLayer();
            dataLayer.CreateTabel<NotificationStatusDetails>(new CreateTabel());
            dataLayer.Save(new Save<NotificationStatusDetails>(new NotificationStatusDetails { NotificationID = "n1", Title = "Calibration", Body = "Due soon" }));

            NotificationStatusDetails row = Assert.Single(dataLayer.Fetch<NotificationStatusDetails>(new Fetch(GetSelectQueryString.GetQuery(ConstNotificationStatusDetails.TableName))));
            Assert.Equal(("n1", "Calibration", "Due soon"), (row.NotificationID, row.Title, row.Body));
        }

        [Fact]
        public void NotificationTokenResultWithNoListenerIsDroppedQuietly()
        {
            Plugin.Connectivity.CrossConnectivity.NetworkOn = false;
            try
            {
                new ViewModelNotificationToken().CreateAccountValidationAsync(new NotificationTokenModel());
            }
            finally
            {
                Plugin.Connectivity.CrossConnectivity.NetworkOn = true;
            }
        }

        private static DashboardResponseModel SignedIn(string userID, params Account[] accounts)
        {
            return new DashboardResponseModel { AuthenticateUserResponse = new AuthenticateAppUserResponse { UserID = userID, Accounts = accounts.ToList() } };
        }

        private static string NewDatabasePath()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + ".db3");
        }
    }
}
