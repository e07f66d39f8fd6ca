/*
 * Table name and the two column names, code and description, for stop-sign alert rows.
 */
namespace FenlaNex
{
    public static class ConstStopSignAlert
    {
        public const string TableName = "StopSignAlert";
        public const string AlertCode = "alertcode";
        public const string AlertDescription = "alertdescription";
    }
}
