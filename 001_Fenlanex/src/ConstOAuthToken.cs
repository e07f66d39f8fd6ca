/*
 * Table and column names whose values match the snake_case field names of an OAuth 2.0 token
 * response.
 */
namespace FenlaNex
{
    public static class ConstOAuthToken
    {
        public const string TableName = "OAuthToken";
        public const string Access_token = "access_token";
        public const string Token_type = "token_type";
        public const string Expires_in = "expires_in";
        public const string Refresh_token = "refresh_token";
    }
}
