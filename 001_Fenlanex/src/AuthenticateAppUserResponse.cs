/*
 * Holds a signed-in user's profile, read from JSON and stored as a row of the SQLite UserInfo
 * table; the Accounts list travels only in JSON, because the Ignore attribute keeps it out of the
 * table.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

using SQLite;

namespace FenlaNex
{
    [Table("UserInfo")]

    public class AuthenticateAppUserResponse
    {
        [Column("isemailvalidated"),
        JsonProperty("IsEmailValidated")]
        public bool IsEmailValidated { get; set; }

        [Column("ispasswordchangerequired"),
        JsonProperty("IsPasswordChangeRequired")]
        public bool IsPasswordChangeRequired { get; set; }

        [Column("firstname")]
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [Column("lastname")]
        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [Column("isoriginalleasereceived"),
        JsonProperty("IsOriginalLeaseReceived")]
        public bool IsOriginalLeaseReceived { get; set; }

        [Ignore]
        [JsonProperty("Accounts")]
        public List<Account> Accounts { get; set; }

        /// <summary>
        /// UserID is the string primary key, so the table holds at most one row per user.
        /// </summary>
        [Column("userid")]
        [PrimaryKey]
        [JsonProperty("UserID")]
        public string UserID { get; set; }
    }
}
