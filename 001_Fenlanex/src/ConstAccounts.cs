/*
 * Column-name strings for the account record, plus the table name "Accounts". The class has no
 * state and no methods; it only gives callers one place to take these names from instead of
 * repeating string literals. Each value is a compile-time constant, so callers in other assemblies
 * keep the old text until they are rebuilt. Most values are the member name in lower case; the
 * entries that differ are marked below. Several values repeat ones used in other tables' constant
 * classes, such as "userid", "customerid" and "leasebegindate".
 */
namespace FenlaNex
{
    public static class ConstAccounts
    {
        public const string TableName = "Accounts";
        /// <summary>
        /// Shares the value "userid" with ConstAccountDetails.UserID and ConstUserInfo.UserID, so
        /// this column name is spelled the same way in all three tables.
        /// </summary>
        public const string UserID = "userid";
        /// <summary>
        /// Same text as the CustomerID values in ConstAccountDetails and ConstCustomerAddress.
        /// </summary>
        public const string CustomerID = "customerid";
        public const string LeaseState = "leasestate";
        public const string DeviceType = "devicetype";
        public const string VehicleYrMakeModel = "vehicleyrmakemodel";
        public const string AccountBalance = "accountbalance";
        public const string MaxPayment = "maxpayment";
        public const string TotalDue = "totaldue";
        public const string NextCalibrationDate = "nextcalibrationdate";
        public const string CalibrationDate = "calibrationdate";
        public const string SVCCity = "svccity";
        public const string SVCPostalCode = "svcpostalcode";
        public const string CustomerStatus = "customerstatus";
        public const string DeInstallDate = "deinstalldate";
        public const string AppointmentDate = "appointmentdate";
        public const string CustomerCity = "customercity";
        public const string CustomerPostalCode = "customerpostalcode";
        public const string InstallFee = "installfee";
        public const string CloudInstallFee = "cloudinstallfee";
        /// <summary>
        /// Same text as ConstCustomerLease.LeaseBeginDate.
        /// </summary>
        public const string LeaseBeginDate = "leasebegindate";
        public const string ServiceCenterID = "servicecenterid";
        public const string IsResetLockout = "isresetlockout";
        public const string LeaseDays = "leasedays";
        public const string CustomerState = "customerstate";
        public const string CreditCardLastFour = "creditcardlastfour";
        public const string PaymentType = "paymenttype";
        public const string ReferralSourceCd = "referralsourcecd";
        public const string CustomerStatusCode = "customerstatuscode";
        public const string RequiredDocuments = "requireddocuments";
        /// <summary>
        /// The value ends in a capital "ID", unlike the all-lower-case values around it, so a
        /// case-sensitive comparison must use this exact text.
        /// </summary>
        public const string RegulatoryStateID = "regulatorystateID";
        public const string DeviceLogRptgClassCd = "devicelogrptgclasscd";
        public const string TextingOptIn = "textingoptin";
        /// <summary>
        /// Same text as ConstUserInfo.FirstName.
        /// </summary>
        public const string FirstName = "firstname";
        public const string LastFourSSN = "lastfourssn";
        public const string IsServiceCenterChanged = "isservicecenterchanged";
        public const string IsOneDerlandCustomer = "isonederlandcustomer";
        public const string ResetLockoutEligibilityStatus = "resetlockouteligibilitystatus";
        public const string LastPaymentFourCCN = "lastpaymentfourccn";
        public const string LastPaymentResponse = "lastpaymentresponse";
        public const string LastPaymentCCType = "lastpaymentcctype";
        public const string LastPaymentType = "lastpaymenttype";
        public const string LastPaymentCCN = "lastpaymentccn";
        public const string CustomerAddress2 = "customeraddress2";
        /// <summary>
        /// The value copies the member name's doubled "t" and keeps its capital "H", so code
        /// matching this column must spell it exactly this way.
        /// </summary>
        public const string LastPaymenttHolderName = "lastpaymenttHoldername";
        public const string CustomerAddress1 = "customeraddress1";
        public const string AppointmentTime = "appointmenttime";
        public const string RegulatoryState = "regulatorystate";
        public const string IsVoluntary = "isvoluntary";
        public const string IsInstallConfirmed = "isinstallconfirmed";
        public const string IsDirectExchange = "isdirectexchange";
        public const string IsQuickExchange = "isquickexchange";
        public const string IsOdometerReadingRequired = "isodometerreadingrequired";
        public const string LastShipment = "lastshipment";
        public const string ShipToAddressType = "shiptoaddresstype";
        /// <summary>
        /// The member name is upper case with underscores, unlike the others, but its value still
        /// follows the lower-case pattern.
        /// </summary>
        public const string STOP_SIGN_ALERT_CODE = "stopsignalertcode";
        public const string SVCName = "svcname";
        public const string SVCAddressLine1 = "svcaddressline1";
        public const string SVCAddressLine2 = "svcaddressline2";
        public const string SVCStateCode = "svcstatecode";
        public const string Cost = "cost";
        public const string DisclosuresCompleted = "disclosurescompleted";
        public const string LastPaymentCCExp = "lastpaymentccexp";
        public const string ResetLockoutStatus = "resetlockoutstatus";
        public const string DaysBeforeNextCal = "daysbeforenextcal";
        public const string IsWithinPostDays = "iswithinpostdays";
        public const string PostInstallDays = "postinstalldays";
        public const string IsLegacyLockoutExists = "islegacylockoutexists";
        public const string InstallDateConfirmed = "installdateconfirmed";
        /// <summary>
        /// Latitude and Longitude use the same text as the matching members of ConstServiceCenter.
        /// </summary>
        public const string Latitude = "latitude";
        public const string Longitude = "longitude";
        /// <summary>
        /// This value and the next three keep the member name's mixed case instead of being
        /// lower-cased; "PhoneNumber" is also the value of ConstServiceCenter.PhoneNumber.
        /// </summary>
        public const string PhoneNumber = "PhoneNumber";
        public const string ContactNumberForLockout = "ContactNumberForLockout";
        public const string ScheduleInstallationNumber = "ScheduleInstallationNumber";
        public const string CanChangeHomeAddress = "CanChangeHomeAddress";
        public const string CardExpirationDate = "cardexpirationdate";
        public const string CreditCardNumber = "creditcardnumber";
        public const string NotificationCount = "notificationcount";
        public const string FirstCalibration = "firstcalibration";
        public const string SecondCalibration = "secondcalibration";
        public const string IsPreInstall = "ispreinstall";
        public const string IsPostInstall = "ispostinstall";
        public const string VehicleMaintenanceDocument = "vehiclemaintenancedocument";
        public const string PaymentFrequency = "paymentfrequency";
        public const string NextPaymentDueDate = "nextpaymentduedate";
        public const string DoesAllowOutOfStateServicing = "doesallowoutofstateservicing";
        public const string DoesAllowOnlyInStateServicing = "doesallowonlyinstateservicing";
        public const string DoesAllowServicingWithLeaseStateRestrictions = "doesallowservicingwithleasestaterestrictions";
        /// <summary>
        /// The value drops the member name's "next" prefix, so the column text is
        /// "calibrationmessage", not "nextcalibrationmessage".
        /// </summary>
        public const string NextCalibrationMessage = "calibrationmessage";
        public const string MessageID = "messageid";
        public const string SeasonalTitle = "seasonaltitle";
        public const string SeasonalText = "seasonaltext";
        public const string KnowledgeLibraryURL = "knowledgelibraryurl";
        public const string ImageURL = "imageurl";
        public const string ColdWeatherNotificationDetails = "coldweathernotificationdetails";
        public const string ColdWeatherNotificationTitle = "coldweathernotificationtitle";
        public const string DoesAllowChat = "doesallowchat";
    }
}
