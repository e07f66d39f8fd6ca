/*
 * Keeps the signed-in user's authentication response as a single row in the local UserInfo table.
 * The constructor creates the table, SaveAuthenticateUserData replaces the stored row, and each
 * read of AuthenticateAppUserResponse runs a fresh select that returns that row.
 */
namespace FenlaNex
{
    using System;

    /// <summary>
    /// Authenticate user database.
    /// </summary>
    public class AuthenticateUserDB
    {
        private DataLayer _dataLayer;

        /// <summary>
        /// Gets the Authenticate App User Response.
        /// </summary>
        public AuthenticateAppUserResponse AuthenticateAppUserResponse
        {
            get
            {
                return this.GetAuthenticateAppUserData();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateUserDB"/> class.
        /// </summary>
        public AuthenticateUserDB()
        {
            this.CreateTable();
        }

        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += this.DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<AuthenticateAppUserResponse>(new CreateTabel());
        }

        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        private AuthenticateAppUserResponse GetAuthenticateAppUserData()
        {
            string query = GetSelectQueryString.GetQuery("UserInfo");
            // Returns whatever FetchSingle gives for the table; because a save clears it first,
            // the most recently saved row is the only one present.
            return _dataLayer.FetchSingle<AuthenticateAppUserResponse>(new Fetch(query));
        }

        /// <summary>
        /// Saves the authenticate user data.
        /// </summary>
        /// <param name="signInResponseModel">Sign in response model.</param>
        public void SaveAuthenticateUserData(DashboardResponseModel signInResponseModel)
        {
            // Any exception is swallowed, so a caller cannot tell that a save failed, and a
            // failure after the clear leaves the table empty.
            try
            {
                if (signInResponseModel != null && signInResponseModel.AuthenticateUserResponse != null)
                {
                    // Clearing before Save keeps at most one user row. A null model or response
                    // skips both steps and keeps the old row.
                    _dataLayer.ClearTable(new ClearTabel(), "UserInfo");
                    _dataLayer.Save(new Save<AuthenticateAppUserResponse>(signInResponseModel.AuthenticateUserResponse));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
