/*
 * Table name and column names of the AccountDetails table that AccountDetailsDB queries and fills.
 */
namespace FenlaNex
{
    public static class ConstAccountDetails
    {
        public const string TableName = "AccountDetails";
        public const string UserID = "userid";
        public const string CustomerID = "customerid";
        public const string IsSelected = "isselected";
    }
}
