/*
 * Stores and reads the signed-in user's accounts in the local SQLite store through a DataLayer.
 * The constructor creates the Account table. SaveAcccountData empties the Accounts table, writes
 * each incoming account with its alert codes, install flags and user ID, and then hands the list
 * to AccountDetailsDB. Reading Account queries the UserInfo table for the user ID, fills Accounts,
 * AccountDetailslist and UserID from AccountData.Instance, and returns that singleton's account
 * for the ID. UpdateAccountDetails relies on UserID, which only reading Account sets.
 */
namespace FenlaNex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using FenlaNex.DBoperation;

    /// <summary>
    /// Account database.
    /// </summary>
    public class AccountDB
    {
        private DataLayer _dataLayer;

        private readonly AccountDetailsDB _accountDetailsDB;

        /// <summary>
        /// Null until the Account getter succeeds; UpdateAccountDetails passes it on as it stands.
        /// </summary>
        internal string UserID;

        internal List<Account> Accounts { get; set; }

        internal List<AccountDetails> AccountDetailslist { get; set; }

        /// <summary>
        /// Gets the Account.
        /// </summary>
        public Account Account
        {
            get
            {
                // Each read runs the query again and overwrites Accounts, AccountDetailslist and
                // UserID.
                return this.FetchAccountData();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountDB"/> class.
        /// </summary>
        public AccountDB()
        {
            _accountDetailsDB = new AccountDetailsDB();
            this.CreateTable();
        }

        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += this.DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<Account>(new CreateTabel());
        }

        private Account FetchAccountData()
        {
            try
            {
                string selectQueryString = GetSelectQueryString.GetQuery("UserInfo");

                // If no UserInfo row comes back and this is null, reading UserID below throws, and
                // the catch returns null.
                var authenticateAppUserResponse = _dataLayer.FetchSingle<AuthenticateAppUserResponse>(new Fetch(selectQueryString));

                Accounts = AccountData.Instance.Accountlist;

                AccountDetailslist = AccountData.Instance.AccountDetails;

                UserID = authenticateAppUserResponse.UserID;
                return AccountData.Instance.SetAccount(authenticateAppUserResponse.UserID);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Reached only after an exception; the lists and UserID keep whatever was set before
            // the throw.
            return null;
        }

        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "Accounts");
        }

        /// <summary>
        /// Saves the account data.
        /// </summary>
        /// <param name="signInResponseModel">Sign in response model.</param>
        public void SaveAcccountData(DashboardResponseModel signInResponseModel)
        {
            // The table is emptied even when the incoming list is null or empty, which leaves no
            // accounts stored.
            this.ClearTable();
            List<Account> accounts = signInResponseModel.AuthenticateUserResponse.Accounts;
            if (accounts != null && accounts.Count > 0)
            {
                foreach (Account account in accounts)
                {
                    // These steps run before Save so the stored row carries the joined alert
                    // codes, the install flags and the user ID.
                    account.StopSignAlertsCode = this.SaveAlertCode(account);
                    this.SetPrePostVariable(account);
                    account.UserID = signInResponseModel.AuthenticateUserResponse.UserID;
                    _dataLayer.Save(new Save<Account>(account));
                }

                // Save account details.
                _accountDetailsDB.SaveAccountDetails(signInResponseModel.AuthenticateUserResponse.Accounts, signInResponseModel.AuthenticateUserResponse.UserID);
            }
        }

        /// <summary>
        /// Alert codes 3 and 7 give "3,7". No alerts, or a null StopSignAlerts list, give an empty
        /// string.
        /// </summary>
        private string SaveAlertCode(Account account)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string alertCode = string.Empty;

            // alert codes.
            foreach (StopSignAlert stopSignAlert in account.StopSignAlerts ?? Enumerable.Empty<StopSignAlert>())
            {
                stringBuilder.Append(stopSignAlert.AlertCode.ToString() + ",");
            }

            // remove "," from the String builder.
            if (stringBuilder.ToString().Length > 0)
            {
                alertCode = stringBuilder.ToString().TrimEnd(',');
            }

            return alertCode;
        }

        private void SetPrePostVariable(Account account)
        {
            // Example: an account installed 3 days ago with PostInstallDays 7 has a window ending
            // 4 days ahead, so it is post-install. For one installed 10 days ago, neither flag
            // changes unless the date is DateTime.MinValue or the status is Pending, which mark it
            // pre-install.
            if (account != null && account.InstallDateConfirmed <= DateTime.Now)
            {
                if (account.InstallDateConfirmed.AddDays(account.PostInstallDays) > DateTime.Now)
                {
                    account.IsPostInstall = true;
                    account.IsPreInstall = false;
                }
                else if (account.InstallDateConfirmed.Date == DateTime.MinValue.Date || account.CustomerStatus == "Pending")
                {
                    account.IsPreInstall = true;
                    account.IsPostInstall = false;
                }
            }
            else if (account.InstallDateConfirmed > DateTime.Now)
            {
                account.IsPreInstall = true;
                account.IsPostInstall = false;
            }
        }

        /// <summary>
        /// Update Accounts details
        /// </summary>
        /// <param name="UpdateCustomerID">Update customer id</param>
        public void UpdateAccountDetails(int UpdateCustomerID)
        {
            _accountDetailsDB.UpdateAccountDetails(UpdateCustomerID, UserID);
        }
    }
}
