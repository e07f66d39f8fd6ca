/*
 * Keeps a local table recording which of a user's customer accounts is selected. The constructor
 * creates a data layer and the table before any other call. SaveAccountDetails adds rows only for
 * accounts not yet stored, marking the incoming list's first account as selected.
 * UpdateAccountDetails later moves the selection to one customer id by rewriting every row of that
 * user. Both read through GetAccountDetails, which fetches the whole table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace FenlaNex.DBoperation
{
public class AccountDetailsDB
{
	private DataLayer _dataLayer;

	public AccountDetailsDB()
	{
		CreateTable();
	}

	private void CreateTable()
	{
		_dataLayer = GNDataLayer.GetNew();
		// The handler is empty, so responses the data layer raises through this event are ignored.
		_dataLayer.EventSendResponse += new EventHandler<ResponseCodeEventArgs>(DataLayer_EventSendResponse);
		_dataLayer.CreateTabel<AccountDetails>(new CreateTabel());
	}

	private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
	{
	}

	private List<AccountDetails> GetAccountDetails()
	{
		string query = GetSelectQueryString.GetQuery(ConstAccountDetails.TableName);
		return _dataLayer.Fetch<AccountDetails>(new Fetch(query));
	}

	public void SaveAccountDetails(List<Account> accounts, string UserId)
	{
		// Any exception thrown during the fetch or the saves is swallowed, so the caller gets no
		// sign of a failed save.
		try
		{
			List<AccountDetails> accountDBList = GetAccountDetails();
			// An empty or null table takes the first-save path; otherwise only accounts without a
			// stored row are added, and stored rows keep their IsSelected value.
			if (accountDBList != null && accountDBList.Count > 0)
			{
				SaveMissingAccountDetails(accountDBList, accounts, UserId);
			}
			else
			{
				SaveData(accounts, UserId);
			}
		}
		catch (Exception)
		{
		}
	}

	private void SaveMissingAccountDetails(List<AccountDetails> accountDBList, List<Account> accounts, string UserId)
	{
		// The selected account is the first one in the incoming list, not any stored row. With
		// accounts [7, 9] and 7 already stored, only 9 is saved, with IsSelected false.
		int Id = GetCustomerId(accounts);
		foreach (var item in accounts)
		{
			// Matches on customer id alone, so a stored row for the same customer under another
			// user id also counts as present.
			var accountData = accountDBList.FirstOrDefault(rc => rc.CustomerID.Equals(item.CustomerID));
			if (accountData == null)
			{
				var accountDetails = new AccountDetails();
				if (Id == item.CustomerID)
				{
					accountDetails.CustomerID = Id;
					accountDetails.IsSelected = true;
					accountDetails.UserID = UserId;
				}
				else
				{
					accountDetails.CustomerID = item.CustomerID;
					accountDetails.IsSelected = false;
					accountDetails.UserID = UserId;
				}
				_dataLayer.Save(new Save<AccountDetails>(accountDetails));
			}
		}
	}

	private void SaveData(List<Account> accounts, string UserId)
	{
		// A null or empty list gives Id 0 and falls through to the single-row save, storing one
		// selected row with customer id 0.
		int Id = GetCustomerId(accounts);
		if (accounts != null && accounts.Count > 1)
		{
			SaveMultipleAccountDetails(accounts, Id, UserId);
			return;
		}
		var accountDetails = new AccountDetails
		{
			CustomerID = Id,
			IsSelected = true,
			UserID = UserId
		};
		_dataLayer.Save(new Save<AccountDetails>(accountDetails));
	}

	private void SaveMultipleAccountDetails(List<Account> accounts, int CustomerId, string UserId)
	{
		foreach (var item in accounts)
		{
			var accountDetails = new AccountDetails();
			if (item.CustomerID == CustomerId)
			{
				accountDetails.CustomerID = CustomerId;
				accountDetails.IsSelected = true;
				accountDetails.UserID = UserId;
			}
			else
			{
				accountDetails.CustomerID = item.CustomerID;
				accountDetails.IsSelected = false;
				accountDetails.UserID = UserId;
			}
			_dataLayer.Save(new Save<AccountDetails>(accountDetails));
		}
	}

	private int GetCustomerId(List<Account> accounts)
	{
		// Returns 0 for a null or empty list; otherwise the first account's customer id, so
		// accounts [12, 5] give 12.
		int Id = 0;
		if (accounts != null && accounts.Count >= 1)
		{
			Id = accounts.First().CustomerID;
		}
		return Id;
	}

	public void UpdateAccountDetails(int UpdateCustomerID, string UserID)
	{
		List<AccountDetails> userList = null;
		List<AccountDetails> accountDetails = GetAccountDetails();
		if (accountDetails != null && accountDetails.Count > 0)
		{
			// Only this user's rows are rewritten; rows of other users keep their selection.
			userList = accountDetails.Where(rc => rc.UserID == UserID).ToList();
		}
		UpdateAccount(userList, UpdateCustomerID);
	}

	private void UpdateAccount(List<AccountDetails> accountDetails, int UpdateCustomerID)
	{
		if (accountDetails != null && accountDetails.Count > 0)
		{
			foreach (var item in accountDetails)
			{
				// Every matching row becomes selected and every other row of the user is cleared;
				// if nothing matches, all end up unselected, so rows [3, 4] with id 5 both become
				// false.
				if (item.CustomerID == UpdateCustomerID)
				{
					item.IsSelected = true;
				}
				else
				{
					item.IsSelected = false;
				}
				_dataLayer.Update(new Update<AccountDetails>(item));
			}
		}
	}
}
}
