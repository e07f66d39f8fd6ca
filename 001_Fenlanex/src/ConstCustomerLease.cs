/*
 * Table name and column names for customer lease rows.
 */
namespace FenlaNex
{
    public static class ConstCustomerLease
    {
        public const string TableName = "CustomerLease";
        /// <summary>
        /// The value keeps a capital "L" from the member name ("customerLeaseid"), unlike the other
        /// lower-case columns.
        /// </summary>
        public const string CustomerLeaseID = "customerLeaseid";
        public const string LeaseDescription = "leasedescription";
        /// <summary>
        /// Same text as ConstAccounts.LeaseBeginDate.
        /// </summary>
        public const string LeaseBeginDate = "leasebegindate";
        public const string LeaseEndDate = "leaseenddate";
        public const string LeaseAmount = "leaseamount";
        public const string IsLeaseReceived = "isleasereceived";
        public const string EnvelopeID = "envelopeid";
        public const string DocumentID = "documentid";
        public const string RecipientName = "recipientname";
    }
}
