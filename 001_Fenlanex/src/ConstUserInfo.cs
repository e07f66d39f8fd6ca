/*
 * Table name "UserInfo" and its column names: user id, first and last name, a count of accounts,
 * and a set of values whose names begin with "is".
 */
namespace FenlaNex
{
    public static class ConstUserInfo
    {
        public const string TableName = "UserInfo";
        public const string UserID = "userid";
        public const string FirstName = "firstname";
        public const string LastName = "lastname";
        public const string IsAuthenticated = "isauthenticated";
        public const string IsLockedOut = "islockedout";
        public const string NumberOfAccounts = "numberofaccounts";
        public const string IsEmailValidated = "isemailvalidated";
        public const string IsPasswordChangeRequired = "ispasswordchangerequired";
        /// <summary>
        /// The value copies the member's spelling "exentendable" exactly, so lookups must use the
        /// same spelling.
        /// </summary>
        public const string IsLeaseExentendable = "isleaseexentendable";
        public const string IsOriginalLeaseReceived = "isoriginalleasereceived";
        public const string IsComplianceHold = "iscompliancehold";
        public const string IsPhoneChangeable = "isphonechangeable";
        public const string IsPhoneAddable = "isphoneaddable";
    }
}
