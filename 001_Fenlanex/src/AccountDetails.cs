/*
 * Maps an account to a SQLite row and to JSON; CustomerID is the primary key, so the table holds
 * at most one row per customer.
 */
using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
    /// <summary>
    /// Account details.
    /// </summary>
    [Table(nameof(AccountDetails))]
    public class AccountDetails
    {
        [Column("userid")]
        [JsonProperty("UserID")]
        public string UserID { get; set; }

        [Column("customerid"),
        PrimaryKey,
        JsonProperty("CustomerID")]
        public int CustomerID { get; set; }

        [Column("isselected")]
        [JsonProperty("IsSelected")]
        public bool IsSelected { get; set; }

        public AccountDetails()
        {
        }
    }
}
