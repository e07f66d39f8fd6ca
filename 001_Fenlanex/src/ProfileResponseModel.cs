using Newtonsoft.Json;
using System;
using SQLite;
using System.Collections.Generic;

namespace FenlaNex
{
	//This class serves as the Model for the profile call. It is the response to the request from the phone to the
	//server.
	public class ProfileResponseModel
	{
		/// <summary>
		/// Each part is null when its key is missing from the response.
		/// </summary>
		public CustomerAddressResponse CustomerAddressResponse { get; set; }
		public CustomerDuiInformationResponse CustomerDUIInformationResponse { get; set; }
		public CustomerLeaseResponse CustomerLeaseResponse { get; set; }
	}

	//This class defines the user's Address profiles.
	[Table("CustomerAddress")]
	public class CustomerAddressResponse
	{
		//CustomerID
		[PrimaryKey]
		[Column("customerid")]
		[JsonProperty("CustomerID")]
		public int CustomerID { get; set; }

		//Name
		[Column("name")]
		[JsonProperty("Name")]
		public string Name { get; set; }

		//AddressLine1
		[Column("addressline1")]
		[JsonProperty("AddressLine1")]
		public string AddressLine1 { get; set; }

		//AddressLine2
		[Column("addressline2")]
		[JsonProperty("AddressLine2")]
		public string AddressLine2 { get; set; }

		//City
		[Column("city")]
		[JsonProperty("City")]
		public string City { get; set; }

		//StateCode
		[Column("statecode")]
		[JsonProperty("StateCode")]
		public string StateCode { get; set; }

		//PostalCode
		[Column("postalcode")]
		[JsonProperty("PostalCode")]
		public string PostalCode { get; set; }
	}

	//This class defines the user's DUI Information.
	[Table("CustomerDUIInformation")]
	public class CustomerDuiInformationResponse
	{
		//AttorneyName
		[Column("attorneyname")]
		[JsonProperty("AttorneyName")]
		public string AttorneyName { get; set; }

		//AttorneyPhoneNumber
		[Column("attorneyphonenumber")]
		[JsonProperty("AttorneyPhoneNumber")]
		public string AttorneyPhoneNumber { get; set; }

		//AttorneyEmailAddress
		[Column("attorneyemailaddress")]
		[JsonProperty("AttorneyEmailAddress")]
		public string AttorneyEmailAddress { get; set; }

		//DUIAssessmentCenterName
		[Column("duiassessmentcentername")]
		[JsonProperty("DUIAssessmentCenterName")]
		public string DUIAssessmentCenterName { get; set; }

		//DUIAssessmentCenterPhoneNumber
		[Column("duiassessmentcenterphonenumber")]
		[JsonProperty("DUIAssessmentCenterPhoneNumber")]
		public string DUIAssessmentCenterPhoneNumber { get; set; }

		//DUIAssessmentCenterEmailAddress
		[Column("duiassessmentcenteremailaddress")]
		[JsonProperty("DUIAssessmentCenterEmailAddress")]
		public string DUIAssessmentCenterEmailAddress { get; set; }

		//SR22InsuranceAgentName
		[Column("sr22insuranceagentname")]
		[JsonProperty("SR22InsuranceAgentName")]
		public string SR22InsuranceAgentName { get; set; }

		//SR22InsuranceAgentPhoneNumber
		[Column("sr22insuranceagentphonenumber")]
		[JsonProperty("SR22InsuranceAgentPhoneNumber")]
		public string SR22InsuranceAgentPhoneNumber { get; set; }

		//SR22InsuranceAgentEmailAddress
		[Column("sr22insuranceagentemailaddress")]
		[JsonProperty("SR22InsuranceAgentEmailAddress")]
		public string SR22InsuranceAgentEmailAddress { get; set; }

		//OtherName
		[Column("othername")]
		[JsonProperty("OtherName")]
		public string OtherName { get; set; }

		//OtherPhoneNumber
		[Column("otherphonenumber")]
		[JsonProperty("OtherPhoneNumber")]
		public string OtherPhoneNumber { get; set; }

		//OtherEmailAddress
		[Column("otheremailaddress")]
		[JsonProperty("OtherEmailAddress")]
		public string OtherEmailAddress { get; set; }

		//PolicyRenewalDate
		[Column("policyrenewaldate")]
		[JsonProperty("PolicyRenewalDate")]
		public string PolicyRenewalDate { get; set; }
	}
	//This class defines the user's Lease Information.
	[Table("CustomerLease")]
	public class CustomerLease
	{
		//LeaseDescription
		[Column("leasedescription")]
		[JsonProperty("LeaseDescription")]
		public string LeaseDescription { get; set; }

		//LeaseDate
		[Column("leasebegindate")]
		[JsonProperty("LeaseBeginDate")]
		public DateTime LeaseBeginDate { get; set; }

        //LeaseEndeDate
        [Column("leaseenddate")]
        [JsonProperty("LeaseEndDate")]
        public DateTime LeaseEndDate { get; set; }

        //LeaseAmount
        [Column("leaseamount")]
		[JsonProperty("LeaseAmount")]
		public double LeaseAmount { get; set; }

		//IsLeaseReceived
		[Column("isleasereceived")]
		[JsonProperty("IsLeaseReceived")]
		public bool IsLeaseReceived { get; set; }

		//CustomerLeaseID
		[Column("customerLeaseid")]
		[JsonProperty("CustomerLeaseID")]
		public int CustomerLeaseID { get; set; } = -1;

		//EnvelopeID
		[Column("envelopeid")]
		[JsonProperty("EnvelopeID")]
		public string EnvelopeID{ get; set; }

		//Recipient Name
		[Column("recipientname")]
		[JsonProperty("RecipientName")]
		public string RecipientName{ get; set; }
	}

	//This class defines the API for the user's Lease Information to be sent and received from the server.
	public class CustomerLeaseResponse
	{
		/// <summary>
		/// Null rather than empty when the server omits the list.
		/// </summary>
		public List<CustomerLease> CustomerLeaseList { get; set; }
	}
	//This class defines the API for the user's Lease PDF Document.
	public class LeaseDocumentResponse
	{
		/// <summary>
		/// Holds the document as a string; no decoding is done here.
		/// </summary>
		public string LeaseDocument { get; set; }
	}
}
