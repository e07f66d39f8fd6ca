/*
 * Table name and column names for service center rows.
 */
namespace FenlaNex
{
    public static class ConstServiceCenter
    {
        /// <summary>
        /// The table text is spelled "ServiceCentre", unlike the "Center" in the class and member
        /// names, so queries must use this exact text.
        /// </summary>
        public const string TableName = "ServiceCentre";
        public const string AddressLine1 = "addressline1";
        public const string AddressLine2 = "addressline2";
        public const string PhoneNumber = "PhoneNumber";
        public const string Latitude = "latitude";
        public const string Longitude = "longitude";
        public const string PostalCode = "postalcode";
        public const string ServiceCenterID = "servicecenterid";
        public const string ServiceCenterName = "servicecentername";
        public const string StateCode = "statecode";
        public const string StateName = "statename";
    }
}
