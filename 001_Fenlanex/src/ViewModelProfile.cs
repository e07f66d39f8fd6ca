/*
 * Serves the profile screen: it loads stored account and profile data, fetches fresh profile data
 * from the server, and submits DUI contact updates. On a successful profile reply, the handler
 * saves the data to ProfileDB, rewrites the customer name to first-last order, and replaces the
 * lease list with received leases, newest first, before raising OpeartaionEvent. DUI updates pass
 * through ValidationDuiContact first, and a passing result posts the stored model.
 * GetDashboardData must run before UpdateAccountDetails and before CustomerLeases is read, since
 * both use what it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelProfile
    {
        //events
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        //properties
        public Response<ProfileResponseModel> ProfileAPIResponse;

        //properties
        public Response<UpdateDuiContactRespnseModel> DuiContactAPIResponse;

        public Account Account;
        /// <summary>
        /// Also overwritten by VehcleList with the list from AccountData.Instance, so its source
        /// depends on which method ran last.
        /// </summary>
        public List<Account> Accountlist;
        public List<AccountDetails> AccountDetails;
        public CustomerAddressResponse CustomerAddressData;
        public CustomerDuiInformationResponse CustomerDUIInformationData;
        public List<CustomerLease> CustomerLeaseListData;

        private readonly ProfileServices _profileServices;
        /// <summary>
        /// Set only by GetDashboardData; UpdateAccountDetails throws if it is called first.
        /// </summary>
        private AccountDB _accountDB;

        #region DUIContact
        private readonly UpdateDuiContactServices _updateDUIContactServices;
        /// <summary>
        /// Holds the model from DUIContactUpdateServiceCall until validation passes and
        /// UpdateDUIServiceCallAsync posts it.
        /// </summary>
        private UpdateDuiContactModel _updateDUIContactModel;
        private readonly ValidationDuiContact _validationDUIContact;
        /// <summary>
        /// Raised only for DUI service replies. Offline and validation failures of a DUI update are
        /// raised on OpeartaionEvent instead, so callers must subscribe to both.
        /// </summary>
        public event EventHandler<OperationEventArgs> UpdateDUIOpeartaionEvent;
        #endregion

        public ViewModelProfile()
        {
            _validationDUIContact = new ValidationDuiContact();
            _validationDUIContact.validationEvent += ValidationDUIContact_validationEventAsync;
            _profileServices = new ProfileServices();
            _profileServices.ServiceEvent += ProfileServices_serviceEvent;

            //dui contactmethod
            _updateDUIContactServices = new UpdateDuiContactServices();
            _updateDUIContactServices.ServiceEvent += UpdateDUIContactServices_ServiceEvent;
        }

        public void GetDashboardData()
        {
            // A new AccountDB is created on each call and kept so UpdateAccountDetails can use it.
            _accountDB = new AccountDB();
            Account = _accountDB.Account;
            Accountlist = _accountDB.Accounts;
            AccountDetails = _accountDB.AccountDetailslist;
        }
        /// <summary>
        /// get profile data
        /// </summary>
        public void GetProfileData()
        {
            var db = new ProfileDB();

            // Reads whatever profile data ProfileDB holds; this throws if ProfileData or its lease
            // response is null.
            CustomerAddressData = db.ProfileData.CustomerAddressResponse;
            CustomerDUIInformationData = db.ProfileData.CustomerDUIInformationResponse;
            CustomerLeaseListData = db.ProfileData.CustomerLeaseResponse.CustomerLeaseList;
        }

        public void UpdateAccountDetails(int updateCustomerID)
        {
            _accountDB.UpdateAccountDetails(updateCustomerID);
        }

        /// <summary>
        /// Get VehicleList
        /// </summary>
        /// <returns></returns>
        public List<VehicleInfo> VehcleList()
        {
            var vehcleInfolist = new List<VehicleInfo>();
            //get all Accounts 
            Accountlist = AccountData.Instance.Accountlist;

            // A null or empty list gives an empty result; otherwise there is one VehicleInfo per
            // account, in list order.
            if (Accountlist != null && Accountlist.Count > 0)
            {
                foreach (var account in Accountlist)
                {
                    vehcleInfolist.Add(new VehicleInfo()
                    {
                        VehicleDetails = account.VehicleYrMakeModel,
                        CustomerId = account.CustomerID
                    });
                }
            }
            return vehcleInfolist;
        }

        /// <summary>
        /// ProfileServiceCallAsync
        /// </summary>
        /// <param name="profileData"></param>
        public async void ProfileServiceCallAsync(ProfileModel profileData)
        {
            // async void, so callers cannot await it; completion is signalled by OpeartaionEvent
            // from the service handler.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await ServiceCallAsync(profileData);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        /// <summary>
        /// ServiceCallAsync
        /// </summary>
        /// <param name="profileData"></param>
        /// <returns></returns>
        public async Task ServiceCallAsync(ProfileModel profileData)
        {
            await _profileServices.PostProfile(profileData, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// ProfileServices_serviceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProfileServices_serviceEvent(object sender, ServiceEventArgs e)
        {
            try
            {
                // On failure, ProfileAPIResponse is not reassigned and keeps the previous reply,
                // while the event below still forwards the failure.
                if (e.Result == 0)
                {
                    ProfileAPIResponse = _profileServices.ApiResponse;
                    if (ProfileAPIResponse.DATA != null)
                    {
                        var profileDB = new ProfileDB();
                        // Saved before the name and lease list on the response are rewritten
                        // below.
                        profileDB.SaveProfileData(ProfileAPIResponse.DATA);
                        // If CustomerAddressResponse is null this throws, and the catch reports a
                        // failure even though the save above already ran.
                        ProfileAPIResponse.DATA.CustomerAddressResponse.Name = SplitProfileName(ProfileAPIResponse.DATA.CustomerAddressResponse.Name);
                        // GetCustomerLeaseList reads the list it is about to replace, so this
                        // assignment swaps in the filtered, sorted copy.
                        ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList = GetCustomerLeaseList();

                    }
                }
                // If saving or reformatting throws, the catch reports the call as failed.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.DEFUAULT_SERVICES_MESSAGE, 1, 1);
            }
        }

        public List<CustomerLease> CustomerLeases
        {
            get
            {
                // Reads the rewritten list, so it returns received leases newest first. Returns
                // null when there are none or the account is pre-install. Throws while
                // ProfileAPIResponse or Account is still null.
                if (ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList != null &&
                    ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList.Count > 0 && !Account.IsPreInstall)
                {
                    return ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList;
                }

                return null;
            }
        }

        /// <summary>
        /// GetCustomerLeaseList
        /// </summary>
        /// <returns></returns>
        private List<CustomerLease> GetCustomerLeaseList()
        {
            List<CustomerLease> customerLeaseList = new List<CustomerLease>();
            try
            {
                if (ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList != null &&
                ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList.Count > 0)
                {
                    // For leases beginning on days 1, 3, 2 with received flags true, false, true,
                    // the result is the day-2 lease and then the day-1 lease.
                    customerLeaseList = ProfileAPIResponse.DATA.CustomerLeaseResponse.CustomerLeaseList.OrderByDescending(x => x.LeaseBeginDate).Where(rc => rc.IsLeaseReceived == true).ToList();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // Never null: missing data or an exception leaves the initial empty list.
            return customerLeaseList;
        }

        private string SplitProfileName(string name)
        {
            // Null or empty input gives an empty string rather than null.
            string splitedName = string.Empty;

            if (!string.IsNullOrEmpty(name))
            {
                // For "B,A" this yields "A B". Extra parts are dropped, so "C,B,A" gives "B C",
                // and spaces after the comma are kept, so "B, A" gives " A B".
                var profileNameArray = name.Split(',');
                if (profileNameArray != null && profileNameArray.Length > 1)
                {
                    splitedName = profileNameArray[1] + " " + profileNameArray[0];
                }
                else
                {
                    // A name with no comma is returned as it is.
                    splitedName = name;
                }
            }
            return splitedName;
        }

        #region DUIContact
        public void DUIContactUpdateServiceCall(UpdateDuiContactModel updateDUIContactData)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _updateDUIContactModel = updateDUIContactData;
                // Validation raises validationEvent, which decides whether the post happens.
                _validationDUIContact.DUIContactValidation(_updateDUIContactModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private async void ValidationDUIContact_validationEventAsync(object sender, ValidationEventArgs e)
        {
            if (e.Result == 0)
            {
                await UpdateDUIServiceCallAsync();
            }
            else
            {
                // Validation failures go to OpeartaionEvent with operation value 0, not to
                // UpdateDUIOpeartaionEvent.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 0, 1);
            }
        }

        public async Task UpdateDUIServiceCallAsync()
        {
            await _updateDUIContactServices.PostDUIContact(_updateDUIContactModel, AppConstant.SERVICE_TYPE);
        }

        private void UpdateDUIContactServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Stored before the DUI event so its subscribers can read DuiContactAPIResponse.
            DuiContactAPIResponse = _updateDUIContactServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(UpdateDUIOpeartaionEvent, e.Message, 1, e.Result);
        }
        #endregion
    }
}
