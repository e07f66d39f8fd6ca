/*
 * Table name "CustomerAddress" and its column names; "addressline1", "addressline2", "statecode"
 * and "postalcode" are also values in ConstServiceCenter.
 */
namespace FenlaNex
{
    public static class ConstCustomerAddress
    {
        public const string TableName = "CustomerAddress";
        public const string CustomerID = "customerid";
        public const string Name = "name";
        public const string AddressLine1 = "addressline1";
        public const string AddressLine2 = "addressline2";
        public const string City = "city";
        public const string StateCode = "statecode";
        public const string PostalCode = "postalcode";
    }
}
