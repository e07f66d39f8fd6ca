using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
    //This class serves as the Model for the OAuth Token for assiging access to the server data api..
    [Table("OAuthToken")]
    public class OAuthTokenResponseModel
    {
        /// <summary>
        /// Json.NET matches JSON names case-insensitively by default, so keys like access_token
        /// still bind to these properties.
        /// </summary>
        public OAuthTokenResponseModel()
        {
        }

        //Access token
        [Column("access_token")]
        [JsonProperty("Access_token")]
        public string Access_token { get; set; }

        //Token type
        [Column("token_type")]
        [JsonProperty("Token_type")]
        public string Token_type { get; set; }

        //Time before expired.
        [Column("expires_in")]
        [JsonProperty("Expires_in")]
        public int Expires_in { get; set; }

        //This is needed to grab a new token token after the first token is expired.
        [Column("refresh_token")]
        [JsonProperty("Refresh_token")]
        public string Refresh_token { get; set; }

        //Error Message
        public string error { get; set; }
    }
}
