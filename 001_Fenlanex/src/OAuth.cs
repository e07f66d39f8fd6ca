namespace FenlaNex
{
    using System.Collections.Generic;
    using System.Net.Http;

    /// <summary>
    /// Builds the token forms posted to the OAuthToken route and keeps the one latest token in the
    /// local OAuthToken table.
    /// </summary>
    public class OAuth
    {
        //fields
        private readonly DataLayer _dataLayer;

        /// <summary>
        /// Initializes a new instance of the <see cref="OAuth"/> class and creates the OAuthToken
        /// table if it is missing.
        /// </summary>
        public OAuth()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.CreateTabel<OAuthTokenResponseModel>(new CreateTabel());
        }

        /// <summary>
        /// The app-level token form (calling type 1, before sign-in): a password grant with the
        /// API credentials.
        /// </summary>
        /// <returns>The form.</returns>
        public FormUrlEncodedContent SetAccessTokenParams()
        {
            return SetLoginTokenParams(AppConstant.API_AUTHENTICATION_USER_NAME, AppConstant.API_AUTHENTICATION_PASSWORD);
        }

        /// <summary>
        /// The user's sign-in form: a password grant with the user's e-mail and password.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <returns>The form.</returns>
        public FormUrlEncodedContent SetLoginTokenParams(string userName, string password)
        {
            return new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", userName },
                { "password", password }
            });
        }

        /// <summary>
        /// The refresh form (calling type 2, after sign-in), with the stored refresh token.
        /// </summary>
        /// <returns>The form.</returns>
        public FormUrlEncodedContent SetRefreshTokenParams()
        {
            OAuthTokenResponseModel token = _dataLayer.FetchSingle<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery(ConstOAuthToken.TableName)));
            return new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { ConstOAuthToken.Refresh_token, token?.Refresh_token ?? string.Empty }
            });
        }

        /// <summary>
        /// Replaces the stored token: the table is cleared first so only the latest token stays.
        /// </summary>
        /// <param name="oAuthTokenResponseModel">The token.</param>
        public void SaveTokenDataBase(OAuthTokenResponseModel oAuthTokenResponseModel)
        {
            _dataLayer.ClearTable(new ClearTabel(), ConstOAuthToken.TableName);
            _dataLayer.Save(new Save<OAuthTokenResponseModel>(oAuthTokenResponseModel));
        }
    }
}
