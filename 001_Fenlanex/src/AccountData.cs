/*
 * Finds the account a user has currently selected, through one shared instance created on first
 * access. SetAccount keeps the stored account-detail records for the user, loads all accounts, and
 * returns the account matching the selected detail's customer ID. If the user has no details, it
 * calls the login redirect. Both lists stay on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenlaNex
{
    public class AccountData
    {
        private static AccountData instance;
        public static AccountData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AccountData();
                }
                return instance;
            }
        }
        public List<Account> Accountlist { get; set; }
        public List<AccountDetails> AccountDetails { get; set; }

        public Account SetAccount(string UserId)
        {
            Account account = null;

            DataLayer dataLayer = new DataLayer();
            try
            {
                string accountDetailsQuery = GetSelectQueryString.GetQuery("AccountDetails");

                // Check to see if the account details table is there
                List<AccountDetails> accountDetailslist = dataLayer.Fetch<AccountDetails>(new Fetch(accountDetailsQuery));
                if (accountDetailslist != null && accountDetailslist.Count > 0)
                {
                    // If the table has rows but none for this user, this gives an empty list, not
                    // null, which still leads to the login redirect below.
                    AccountDetails = accountDetailslist.Where(rc => rc.UserID == UserId).ToList();
                }
                else
                {
                    // No stored records: drop those of an earlier call, so the user is sent to login.
                    AccountDetails = null;
                }
                string accountsQuery = GetSelectQueryString.GetQuery("Accounts");

                Accountlist = dataLayer.Fetch<Account>(new Fetch(accountsQuery));

                if (AccountDetails != null && AccountDetails.Count > 0)
                {
                    AccountDetails AccData = AccountDetails.FirstOrDefault(rc => rc.IsSelected);
                    if (AccData != null)
                    {
                        // Example: a selected detail with CustomerID 7 yields the first account
                        // with CustomerID 7, or null if none has it.
                        account = Accountlist.FirstOrDefault(rc => rc.CustomerID == AccData.CustomerID);
                    }
                }
                else
                {
                    RedirectLogin.Instance.RedirectToLogin();
                }

            }
            catch (Exception e)
            {
                // Errors are only printed, so the caller gets null.
                Console.WriteLine(e.StackTrace);
            }

            return account;

        }
    }
}
