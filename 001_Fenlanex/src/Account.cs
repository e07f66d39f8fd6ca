using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace FenlaNex
{
	//This class serves as the Model for the Account information. It prescribes a database table as well as a model for 
	//information going to and coming from the server API. 
	[Table("Accounts")]
    public class Account
    {
        /// <summary>
        /// SQLite-net and Json.NET both create instances through this parameterless constructor, so
        /// it must stay public and parameterless.
        /// </summary>
        public Account()
        {
        }

		//UserID 
		[Column("userid")]
		public string UserID { get; set; }

		//CustomerID 
		[PrimaryKey]
		[Column("customerid")]
		[JsonProperty("CustomerID")]
		public int CustomerID { get; set; }

		//Lease State : Lease State
		[Column("leasestate")]
		[JsonProperty("LeaseState")]
		public string LeaseState { get; set; }

		//Device Type : DeviceType
		[Column("devicetype")]
		[JsonProperty("DeviceType")]
		public int DeviceType { get; set; }

		//Vehicle Yr Make Model : VehicleYrMakeModel
		[Column("vehicleyrmakemodel")]
		[JsonProperty("VehicleYrMakeModel")]
		public string VehicleYrMakeModel { get; set; }

		//Account Balance : AccountBalance
		[Column("accountbalance")]
		[JsonProperty("AccountBalance")]
		public decimal AccountBalance { get; set; }

		//Max Payment : MaxPayment
		[Column("maxpayment")]
		[JsonProperty("MaxPayment")]
		public decimal MaxPayment { get; set; }
		
		//Total Due : TotalDue
		[Column("totaldue")]
		[JsonProperty("TotalDue")]
		public decimal TotalDue { get; set; }
        
		/// <summary>
		/// Defaults to -1 so a row or response that never set a service center reads as -1 rather
		/// than 0; a JSON payload without the field keeps -1.
		/// </summary>
		[Column("servicecenterid")]
		[JsonProperty("ServiceCenterID")]
		public int ServiceCenterID { get; set; } = -1;

		//Next Calibration Date : NextCalibrationDate
		[Column("nextcalibrationdate")]
		[JsonProperty("NextCalibrationDate")]
		public DateTime NextCalibrationDate { get; set; }
        
		//SVCCity : SVCCity
		[Column("svccity")]
		[JsonProperty("SVCCity")]
		public string SVCCity { get; set; }

		//SVC Postal Code : SVCPostalCode
		[Column("svcpostalcode")]
		[JsonProperty("SVCPostalCode")]
		public string SVCPostalCode { get; set; }

		//Customer Status : Customer Status
		[Column("customerstatus")]
		[JsonProperty("CustomerStatus")]
		public string CustomerStatus { get; set; }

		//Lease Begin Date : LeaseBeginDate
		[Column("leasebegindate")]
		[JsonProperty("LeaseBeginDate")]
		public DateTime LeaseBeginDate { get; set; }

		//Is Reset Lockout : IsResetLockout
		[Column("isresetlockout")]
		[JsonProperty("IsResetLockout")]
		public bool IsResetLockout { get; set; }

		//Lease Days : LeaseDays
		[Column("leasedays")]
		[JsonProperty("LeaseDays")]
		public int LeaseDays { get; set; }

		//Customer Account State : Customer State
		[Column("customerstate")]
		[JsonProperty("CustomerState")]
		public string CustomerState { get; set; }

		//Credit Card Last Four : CreditCardLastFour
		[Column("creditcardlastfour")]
		[JsonProperty("CreditCardLastFour")]
		public string CreditCardLastFour { get; set; }

		//Payment Type : PaymentType
		[Column("paymenttype")]
		[JsonProperty("PaymentType")]
		public string PaymentType { get; set; }

		//Reset Lockout Eligibility Status : ResetLockoutEligibilityStatus
		[Column("resetlockouteligibilitystatus")]
		[JsonProperty("ResetLockoutEligibilityStatus")]
		public int ResetLockoutEligibilityStatus { get; set; }

		//Last Payment Credit Card Type : LastPaymentCCType
		[Column("lastpaymentcctype")]
		[JsonProperty("LastPaymentCCType")]
		public int LastPaymentCCType { get; set; }

		//Regulatory State : RegulatoryState
		[Column("regulatorystate")]
		[JsonProperty("RegulatoryState")]
		public string RegulatoryState { get; set; }

		//IsVoluntary : IsVoluntary
		[Column("isvoluntary")]
		[JsonProperty("IsVoluntary")]
		public bool IsVoluntary { get; set; }

		//Stop Sign Code Alerts : StopSignAlerts
		[Ignore]
		[JsonProperty("StopSignAlerts")]
		public List<StopSignAlert> StopSignAlerts { get; set; }
		
		/// <summary>
		/// Has no JsonProperty, so Json.NET binds it only to a key named StopSignAlertsCode; it is
		/// the stored column, while the alert list above is ignored by SQLite and never persisted.
		/// </summary>
		[Column("stopsignalertcode")]
		public string StopSignAlertsCode { get; set; }

		//SVCName
		[Column("svcname")]
		[JsonProperty("SVCName")]
		public string SVCName { get; set; }

		//SVCAddressLine1
		[Column("svcaddressline1")]
		[JsonProperty("SVCAddressLine1")]
		public string SVCAddressLine1 { get; set; }

		//SVCAddressLine2
		[Column("svcaddressline2")]
		[JsonProperty("SVCAddressLine2")]
		public string SVCAddressLine2 { get; set; }

		//SVCStateCode
		[Column("svcstatecode")]
		[JsonProperty("SVCStateCode")]
		public string SVCStateCode { get; set; }
		/// <summary>
		/// A DateTime that the server omits stays DateTime.MinValue here and in the stored column,
		/// so callers cannot tell missing from set by null checks.
		/// </summary>
		[Column("lastpaymentccexp")]
		[JsonProperty("LastPaymentCCExp")]
		public DateTime LastPaymentCCExp { get; set; }

		//Reset Lockout Status : ResetLockoutStatus
		[Column("resetlockoutstatus")]
		[JsonProperty("ResetLockoutStatus")]
		public int ResetLockoutStatus { get; set; }

		//Days Before Next Calibration : DaysBeforeNextCal
		[Column("daysbeforenextcal")]
		[JsonProperty("DaysBeforeNextCal")]
		public int DaysBeforeNextCal { get; set; }

		//Post Install Days : PostInstallDays
		[Column("postinstalldays")]
		[JsonProperty("PostInstallDays")]
		public int PostInstallDays { get; set; }

		//Is Legacy Lockout Exists
		[Column("islegacylockoutexists")]
		[JsonProperty("IsLegacyLockoutExists")]
		public bool IsLegacyLockoutExists { get; set; }

		//Confirmed Installation Date
		[Column("installdateconfirmed")]
		[JsonProperty("InstallDateConfirmed")]
		public DateTime InstallDateConfirmed { get; set; }

		//Latitude
		[Column("latitude")]
		[JsonProperty("Latitude")]
		public string Latitude { get; set; }

		//Longitude
		[Column("longitude")]
		[JsonProperty("Longitude")]
		public string Longitude { get; set; }

		//Contact Number
		[Column("PhoneNumber")]
		[JsonProperty("PhoneNumber")]
		public string PhoneNumber { get; set; }

		// Contact Number for autocall
		[Column("ContactNumberForLockout")]
		[JsonProperty("ContactNumberForLockout")]
		public string ContactNumberForLockout { get; set; }

		//Schedule Installation Number
		[Column("ScheduleInstallationNumber")]
		[JsonProperty("ScheduleInstallationNumber")]
		public string ScheduleInstallationNumber { get; set; }

		//Change Home Address
		[Column("CanChangeHomeAddress")]
		[JsonProperty("CanChangeHomeAddress")]
		public bool CanChangeHomeAddress { get; set; }

		//Card Expiration Date
		[Column("cardexpirationdate")]
		[JsonProperty("CardExpirationDate")]
		public DateTime CardExpirationDate { get; set; }

		//Credit Card Number
		[Column("creditcardnumber")]
		[JsonProperty("CreditCardNumber")]
		public string CreditCardNumber { get; set; }

		//Notification Count
		[Column("notificationcount")]
		[JsonProperty("NotificationCount")]
		public int NotificationCount { get; set; }

		//First Calibration
		[Column("firstcalibration")]
		[JsonProperty("FirstCalibration")]
		public string FirstCalibration { get; set; }

		//Second Calibration
		[Column("secondcalibration")]
		[JsonProperty("SecondCalibration")]
		public string SecondCalibration { get; set; }

		//isPreInstall
		[Column("ispreinstall")]
		[JsonProperty("IsPreInstall")]
		public bool IsPreInstall { get; set; }

		//isPostInstall
		[Column("ispostinstall")]
		[JsonProperty("IsPostInstall")]
		public bool IsPostInstall { get; set; }

		//Vehicle Maintenance Document
		[Column("vehiclemaintenancedocument")]
		[JsonProperty("VehicleMaintenanceDocument")]
		public string VehicleMaintenanceDocument { get; set; }

		//PaymentFrequency
		[Column("paymentfrequency")]
		[JsonProperty("PaymentFrequency")]
		public string PaymentFrequency { get; set; }

		//NextPaymentDueDate
		[Column("nextpaymentduedate")]
		[JsonProperty("NextPaymentDueDate")]
		public DateTime NextPaymentDueDate { get; set; }

		/// <summary>
		/// These three servicing flags are separate booleans with no rule tying them together in
		/// this model; more than one can be true at once.
		/// </summary>
		[Column("doesallowoutofstateservicing")]
		[JsonProperty("DoesAllowOutOfStateServicing")]
		public bool DoesAllowOutOfStateServicing { get; set; }

		[Column("doesallowonlyinstateservicing")]
		[JsonProperty("DoesAllowOnlyInStateServicing")]
		public bool DoesAllowOnlyInStateServicing { get; set; }

		/// <summary>
		/// Column and JSON names must match the server and existing table exactly; renaming the
		/// property alone is safe, renaming either attribute is not.
		/// </summary>
		[Column("doesallowservicingwithleasestaterestrictions")]
		[JsonProperty("DoesAllowServicingWithLeaseStateRestrictions")]
		public bool DoesAllowServicingWithLeaseStateRestrictions { get; set; }

		//Customer Status Code
		[Column("customerstatuscode")]
		[JsonProperty("CustomerStatusCode")]
		public int CustomerStatusCode { get; set; } = -1;

		//NextCalibrationMessage
		[Column("calibrationmessage")]
		[JsonProperty("NextCalibrationMessage")]
		public string NextCalibrationMessage { get; set; }

		//MessageID
		[Column("messageid")]
		[JsonProperty("MessageID")]
		public int MessageID { get; set; }

		//Seasonal Title
		[Column("seasonaltitle")]
		[JsonProperty("SeasonalTitle")]
		public string SeasonalTitle { get; set; }

		//Seasonal Text
		[Column("seasonaltext")]
		[JsonProperty("SeasonalText")]
		public string SeasonalText { get; set; }

		//Knowledge Library URL
		[Column("knowledgelibraryurl")]
		[JsonProperty("KnowledgeLibraryURL")]
		public string KnowledgeLibraryURL { get; set; }

		//Seasonal Image
		[Column("imageurl")]
		[JsonProperty("ImageURL")]
		public string ImageURL { get; set; }
		
		//DoesAllowChat
		[Column("doesallowchat")]
		[JsonProperty("DoesAllowChat")]
		public bool DoesAllowChat { get; set; }
	}
}
