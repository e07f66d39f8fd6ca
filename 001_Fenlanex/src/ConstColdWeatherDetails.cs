namespace Fenlanex
{
    /// <summary>
    /// Table and column names for cold-weather pop-ups. This class is in the Fenlanex namespace,
    /// which differs in case from FenlaNex.
    /// </summary>
    public static class ConstColdWeatherDetails
    {
        public const string TableName = "ColdWeatherDetails";
        public const string Id = "id";
        public const string MessageID = "messageid";
        public const string CustomerId = "customerid";
        public const string DialogeTitle = "dialogetitle";
        public const string IsDisplayPopUp = "isdisplaypopup";
    }
}
