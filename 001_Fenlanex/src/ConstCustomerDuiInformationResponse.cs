/*
 * Column names for the "CustomerDUIInformation" table, whose text drops the class's "Response"
 * suffix and, unlike the column values, is mixed case. The columns come as name, phone number and
 * email address triples for four contacts, followed by one date column.
 */
namespace FenlaNex
{
    public static class ConstCustomerDuiInformationResponse
    {
        public const string TableName = "CustomerDUIInformation";
        public const string AttorneyName = "attorneyname";
        public const string AttorneyPhoneNumber = "attorneyphonenumber";
        public const string AttorneyEmailAddress = "attorneyemailaddress";
        public const string DUIAssessmentCenterName = "duiassessmentcentername";
        public const string DUIAssessmentCenterPhoneNumber = "duiassessmentcenterphonenumber";
        public const string DUIAssessmentCenterEmailAddress = "duiassessmentcenteremailaddress";
        public const string SR22InsuranceAgentName = "sr22insuranceagentname";
        public const string SR22InsuranceAgentPhoneNumber = "sr22insuranceagentphonenumber";
        public const string SR22InsuranceAgentEmailAddress = "sr22insuranceagentemailaddress";
        public const string OtherName = "othername";
        public const string OtherPhoneNumber = "otherphonenumber";
        public const string OtherEmailAddress = "otheremailaddress";
        /// <summary>
        /// The only column outside the name, phone and email triples.
        /// </summary>
        public const string PolicyRenewalDate = "policyrenewaldate";
    }
}
