using System.Collections.Generic;

namespace Fenlanex
{
	/// <summary>
	/// Reply body for the service centre search; the list may be null if the server omits it.
	/// </summary>
	public class ChangeServiceCenterResponseModel
	{
		///<summary>
		///  Gets or sets ServiceCenterList
		///</summary>	
		public List<ServiceCenter> ServiceCenterList { get; set; }
	}

	/// <summary>
	/// One service centre as returned by the search, with its fees, contact details, location and
	/// display flags.
	/// </summary>
	public class ServiceCenter
	{
		/// <summary>
		/// Gets or sets CloudDeinstallFee
		/// </summary>
		public decimal CloudDeinstallFee { get; set; }

		/// <summary>
		/// Gets or sets CloudServiceFee
		/// </summary>
		public decimal CloudServiceFee { get; set; }

		/// <summary>
		/// Gets or sets CloudSwitchFee
		/// </summary>
		public decimal CloudSwitchFee { get; set; }

		/// <summary>
		/// Gets or sets CloudMobileInstallFee
		/// </summary>
		public decimal CloudMobileInstallFee { get; set; }

		/// <summary>
		/// Gets or sets CloudMobileDeinstallFee
		/// </summary>
		public decimal CloudMobileDeinstallFee { get; set; }

		/// <summary>
		/// Gets or sets CloudMobileServiceFee
		/// </summary>
		public decimal CloudMobileServiceFee { get; set; }

		/// <summary>
		/// Gets or sets CloudMobileSwitchFee
		/// </summary>
		public decimal CloudMobileSwitchFee { get; set; }

		/// <summary>
		/// Gets or sets ServiceTypeCd
		/// </summary>
		public int ServiceTypeCd { get; set; }

		/// <summary>
		/// Gets or sets StatusCd
		/// </summary>
		public int StatusCd { get; set; }

		/// <summary>
		/// Gets or sets Latitude
		/// </summary>
		public string Latitude { get; set; }

		/// <summary>
		/// Gets or sets CloudInstallFee
		/// </summary>
		public decimal CloudInstallFee { get; set; }

		/// <summary>
		/// Gets or sets Longitude
		/// </summary>
		public string Longitude { get; set; }

		/// <summary>
		/// Gets or sets MobileInstaller
		/// </summary>
		public bool MobileInstaller { get; set; }

		/// <summary>
		/// Gets or sets TransitDays
		/// </summary>
		public string TransitDays { get; set; }

		/// <summary>
		/// Gets or sets CertificateNumber
		/// </summary>
		public string CertificateNumber { get; set; }

		/// <summary>
		/// Gets or sets SEOPageTitle
		/// </summary>
		public string SEOPageTitle { get; set; }

		/// <summary>
		/// Gets or sets SEOPageDescription
		/// </summary>
		public string SEOPageDescription { get; set; }

		/// <summary>
		/// Gets or sets Heading
		/// </summary>
		public string Heading { get; set; }

		/// <summary>
		/// Gets or sets Heading2
		/// </summary>
		public string Heading2 { get; set; }

		/// <summary>
		/// Gets or sets CouponAltTag
		/// </summary>
		public string CouponAltTag { get; set; }

		/// <summary>
		/// Gets or sets HeroAltTag
		/// </summary>
		public string HeroAltTag { get; set; }

		/// <summary>
		/// Gets or sets HeadingDescription
		/// </summary>
		public string HeadingDescription { get; set; }

		/// <summary>
		/// Gets or sets LocSiteDisplay
		/// </summary>
		public bool LocSiteDisplay { get; set; }

		/// <summary>
		/// Gets or sets CityPhoneNumber
		/// </summary>
		public string CityPhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets MobileSwitchFee
		/// </summary>
		public decimal MobileSwitchFee { get; set; }

		/// <summary>
		/// Gets or sets MobileDeinstallFee
		/// </summary>
		public decimal MobileDeinstallFee { get; set; }

		/// <summary>
		/// Gets or sets ServiceCenterName
		/// </summary>
		public string ServiceCenterName { get; set; }

		/// <summary>
		/// Gets or sets ContactPerson
		/// </summary>
		public string ContactPerson { get; set; }

		/// <summary>
		/// Gets or sets AddressLine1
		/// </summary>
		public string AddressLine1 { get; set; }

		/// <summary>
		/// Gets or sets AddressLine2
		/// </summary>
		public string AddressLine2 { get; set; }

		/// <summary>
		/// Gets or sets City
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets StateCode
		/// </summary>
		public string StateCode { get; set; }

		/// <summary>
		/// Gets or sets PostalCode
		/// </summary>
		public string PostalCode { get; set; }

		/// <summary>
		/// Gets or sets PhoneNumber
		/// </summary>
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets PhoneNumberAlt
		/// </summary>
		public string PhoneNumberAlt { get; set; }

		/// <summary>
		/// Gets or sets FaxNumber
		/// </summary>
		public string FaxNumber { get; set; }

		/// <summary>
		/// Gets or sets MobileServiceFee
		/// </summary>
		public decimal MobileServiceFee { get; set; }

		/// <summary>
		/// Gets or sets EmailAddress
		/// </summary>
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets Distance
		/// </summary>
		public int Distance { get; set; }

		/// <summary>
		/// Gets or sets QualityRating
		/// </summary>
		public decimal QualityRating { get; set; }

		/// <summary>
		/// Gets or sets ServiceCenterID
		/// </summary>
		public int ServiceCenterID { get; set; }

		/// <summary>
		/// Gets or sets HasMobileCapability
		/// </summary>
		public bool HasMobileCapability { get; set; }

		/// <summary>
		/// Gets or sets Comments
		/// </summary>
		public string Comments { get; set; }

		/// <summary>
		/// Gets or sets InstallFee
		/// </summary>
		public decimal InstallFee { get; set; }

		/// <summary>
		/// Gets or sets DeinstallFee
		/// </summary>
		public decimal DeinstallFee { get; set; }

		/// <summary>
		/// Gets or sets ServiceFee
		/// </summary>
		public decimal ServiceFee { get; set; }

		/// <summary>
		/// Gets or sets SwitchFee
		/// </summary>
		public decimal SwitchFee { get; set; }

		/// <summary>
		/// Gets or sets MobileInstallFee
		/// </summary>
		public decimal MobileInstallFee { get; set; }

		/// <summary>
		/// Gets or sets WebSiteURL
		/// </summary>
		public string WebSiteURL { get; set; }

		/// <summary>
		/// Gets or sets IsSameDayInstallAllowed
		/// </summary>
		public bool IsSameDayInstallAllowed { get; set; }

		/// <summary>
		/// Gets or sets FullAddress
		/// </summary>
		public string FullAddress { get; set; }

		/// <summary>
		/// Gets or sets IsDefult
		/// </summary>
		public bool IsDefult { get; set; }

		/// <summary>
		/// Gets or sets IsSelected
		/// </summary>
		public bool IsSelected { get; set; }
	}
}
