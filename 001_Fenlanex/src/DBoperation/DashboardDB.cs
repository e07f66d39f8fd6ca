/*
 * Passes one dashboard response to three store objects in turn: authenticated-user data, accounts,
 * then knowledge center. A null response does nothing, and an exception in any step skips the
 * remaining steps without reaching the caller.
 */
using System;
namespace FenlaNex.DBoperation
{
public class DashboardDB
{
	private readonly AccountDB accountDB;

	private readonly KnowledgeCenterDB knowledgeCenterDB;

	private readonly AuthenticateUserDB authenticateUserDB;

	public DashboardDB()
	{
		authenticateUserDB = new AuthenticateUserDB();
		accountDB = new AccountDB();
		knowledgeCenterDB = new KnowledgeCenterDB();
	}

	public void SaveDashboardData(DashboardResponseModel signInResponseModel)
	{
		try
		{
			if (signInResponseModel != null)
			{
				authenticateUserDB.SaveAuthenticateUserData(signInResponseModel);
				accountDB.SaveAcccountData(signInResponseModel);
				knowledgeCenterDB.SaveKnowledgeCenter(signInResponseModel);
			}
		}
		catch (Exception) { }
	}
}
}
