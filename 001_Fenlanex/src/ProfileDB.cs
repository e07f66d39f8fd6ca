/*
 * Caches the profile in three local tables: customer address, DUI information and lease rows. The
 * constructor creates all three. SaveProfileData empties them and writes the address, the DUI
 * record and each lease from an API response. Each read of ProfileData runs three fresh selects
 * and rebuilds a ProfileResponseModel from them, with the leases wrapped in a new
 * CustomerLeaseResponse.
 */
namespace FenlaNex
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The Profile database.
    /// </summary>
    public class ProfileDB
    {
        private DataLayer _dataLayer;

        /// <summary>
        /// Gets the Profile Data.
        /// </summary>
        public ProfileResponseModel ProfileData
        {
            get
            {
                // Nothing is cached: every get queries the database three times and returns a new
                // object.
                return this.SetProfileData();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileDB"/> class.
        /// </summary>
        public ProfileDB()
        {
            this.CreateTable();
        }

        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += this.DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<CustomerAddressResponse>(new CreateTabel());
            _dataLayer.CreateTabel<CustomerDuiInformationResponse>(new CreateTabel());
            _dataLayer.CreateTabel<CustomerLease>(new CreateTabel());
        }

        private ProfileResponseModel SetProfileData()
        {
            ProfileResponseModel profileResponseModel = new ProfileResponseModel
            {
                CustomerAddressResponse = this.GetCustomerAddress(),
                CustomerDUIInformationResponse = this.GetCustomerDUIInformation()
            };

            CustomerLeaseResponse customerLeaseResponse = new CustomerLeaseResponse
            {
                CustomerLeaseList = this.GetCustomerLease()
            };

            profileResponseModel.CustomerLeaseResponse = customerLeaseResponse;

            return profileResponseModel;
        }

        private CustomerAddressResponse GetCustomerAddress()
        {
            string query = GetSelectQueryString.GetQuery("CustomerAddress");
            // Single-row read: only the row FetchSingle returns is used, which matches the save
            // path storing one address record.
            return _dataLayer.FetchSingle<CustomerAddressResponse>(new Fetch(query));
        }

        private CustomerDuiInformationResponse GetCustomerDUIInformation()
        {
            string query = GetSelectQueryString.GetQuery("CustomerDUIInformation");
            return _dataLayer.FetchSingle<CustomerDuiInformationResponse>(new Fetch(query));
        }

        private List<CustomerLease> GetCustomerLease()
        {
            string query = GetSelectQueryString.GetQuery("CustomerLease");
            // Returns every lease row, so the list can hold several entries or none.
            return _dataLayer.Fetch<CustomerLease>(new Fetch(query));
        }
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        /// <summary>
        /// Uses the same table names as the select queries above, so a table renamed in one place
        /// must be changed in both.
        /// </summary>
        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "CustomerAddress");
            _dataLayer.ClearTable(new ClearTabel(), "CustomerDUIInformation");
            _dataLayer.ClearTable(new ClearTabel(), "CustomerLease");
        }

        /// <summary>
        /// Saves the profile data.
        /// </summary>
        /// <param name="apiResponse">Api response.</param>
        public void SaveProfileData(ProfileResponseModel apiResponse)
        {
            // Every failure is swallowed, so a save can stop part way, with tables cleared but not
            // refilled.
            try
            {
                if (apiResponse != null)
                {
                    // Clearing first makes the saved profile replace the old one instead of adding
                    // to it.
                    this.ClearTable();
                    _dataLayer.Save(new Save<CustomerAddressResponse>(apiResponse.CustomerAddressResponse));
                    _dataLayer.Save(new Save<CustomerDuiInformationResponse>(apiResponse.CustomerDUIInformationResponse));

                    // CustomerLeaseResponse itself must be non-null; otherwise the exception is
                    // swallowed after the address and DUI rows were already written. A null or
                    // empty lease list leaves the lease table empty.
                    if (apiResponse.CustomerLeaseResponse.CustomerLeaseList != null && apiResponse.CustomerLeaseResponse.CustomerLeaseList.Count > 0)
                    {
                        foreach (CustomerLease customerLease in apiResponse.CustomerLeaseResponse.CustomerLeaseList)
                        {
                            _dataLayer.Save(new Save<CustomerLease>(customerLease));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
