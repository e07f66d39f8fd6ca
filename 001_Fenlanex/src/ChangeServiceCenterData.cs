/*
 * Narrows the service centers returned by a change-service-center API call to those the current
 * account may use, and wraps the outcome in a ServiceCenterResponse. The constructor gets a data
 * layer, then builds the account from the stored UserInfo row through AccountData.
 * FindStateWiseData stores the API response and lets IsServiceCenterNotNull copy a non-empty list
 * into _serviceCenterList. It then picks a State through StateCritaria and asks
 * ChangeServiceCenterManager for the matching centers. Success and not-found outcomes are both
 * written into the shared serviceCenterResponse field, so those calls hand back the same object
 * each time.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Change service center data.
    /// </summary>
    public class ChangeServiceCenterData
    {
        #region Fields
        /// <summary>
        /// Set at the start of each FindStateWiseData call; IsServiceCenterNotNull reads it instead
        /// of the method argument.
        /// </summary>
        Response<ChangeServiceCenterResponseModel> _changeServiceCenterAPIResponse = null;
        readonly DataLayer _dataLayer;
        /// <summary>
        /// Filled only as a side effect of IsServiceCenterNotNull returning true. An empty later
        /// response leaves the earlier list in place.
        /// </summary>
        List<ServiceCenter> _serviceCenterList;
        #endregion

        #region Public Properties
        /// <summary>
        /// The account.
        /// </summary>
        public Account account;

        /// <summary>
        /// The service center response.
        /// </summary>
        public ServiceCenterResponse serviceCenterResponse = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Fenlanex.ChangeServiceCenterData"/> class.
        /// </summary>
        public ChangeServiceCenterData()
        {
            serviceCenterResponse = new ServiceCenterResponse();
            // _dataLayer must exist before SetAccountData runs, because that method queries
            // through it.
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            // If no user row or user ID is found, account stays null, and the later filtering
            // returns the not-found response.
            SetAccountData();
        }

        #endregion

        #region Public Methods
        public void SetAccountData()
        {
            try
            {
                var strSelectQuery = GetSelectQueryString.GetQuery("UserInfo");
                // Only the UserID of the stored user record is used, to build the account through
                // AccountData.
                AuthenticateAppUserResponse objAuthenticateAppUserResponse = _dataLayer.FetchSingle<AuthenticateAppUserResponse>(new Fetch(strSelectQuery));
                if (objAuthenticateAppUserResponse != null && objAuthenticateAppUserResponse.UserID != null)
                {
                    account = AccountData.Instance.SetAccount(objAuthenticateAppUserResponse.UserID);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; account keeps its previous value, which is null during
                // construction.
                Console.WriteLine(ex.StackTrace);
            }
        }
        /// <summary>
        /// Finds the state wise data.
        /// </summary>
        /// <returns>The state wise data.</returns>
        /// <param name="serviceResponse">Service response.</param>
        public ServiceCenterResponse FindStateWiseData(Response<ChangeServiceCenterResponseModel> serviceResponse)
        {
            // Must be stored before IsServiceCenterNotNull is read, because the property inspects
            // this field.
            _changeServiceCenterAPIResponse = serviceResponse;
            // Maps the account's servicing flags to In, Out or All.
            var stateCritaria = new StateCritaria();
            var result = new ServiceCenterResponse();
            try
            {
                // Reading this property also copies the API list into _serviceCenterList, which
                // the filtering below depends on.
                if (IsServiceCenterNotNull)
                {
                    result = GetServiceCenterListForOutAndInnerState(stateCritaria.Check(account));
                }
                else
                {
                    // The message comes from the API response itself. If serviceResponse or its
                    // ApiResponse is null, this line throws, the exception is caught below, and
                    // the fresh default result is returned.
                    result.Message = serviceResponse.ApiResponse.Message;
                    result.Status = false;
                    result.ServiceCenters = null;
                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // After an exception, result is the new default instance: Status false, with a null
            // message and a null list.
            return result;
        }

        bool IsServiceCenterNotNull
        {
            get
            {
                try
                {
                    // Requires the response, its DATA and a list with at least one center; any
                    // missing level yields false without throwing.
                    if (_changeServiceCenterAPIResponse != null && _changeServiceCenterAPIResponse.DATA != null && _changeServiceCenterAPIResponse.DATA.ServiceCenterList != null && _changeServiceCenterAPIResponse.DATA.ServiceCenterList.Count > 0)
                    {

                        _serviceCenterList = _changeServiceCenterAPIResponse.DATA.ServiceCenterList;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the service center list for out and inner state.
        /// </summary>
        /// <returns>The service center list for out and inner state.</returns>
        /// <param name="state">State.</param>
        ServiceCenterResponse GetServiceCenterListForOutAndInnerState(State state)
        {
            try
            {
                // Null comes back when the account is missing, the list is empty or no center
                // matches the chosen state.
                var innerServiceCenters = GetListForInnerAndOuterState(state);
                if (innerServiceCenters != null && innerServiceCenters.Count > 0)
                {
                    // Writes into the shared field rather than a new object, so earlier references
                    // see the update.
                    serviceCenterResponse.ServiceCenters = innerServiceCenters;
                    serviceCenterResponse.Message = string.Empty;
                    serviceCenterResponse.Status = true;
                }
                else
                {
                    return SetServiceCenterNotFound();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return serviceCenterResponse;
        }

        /// <summary>
        /// Gets the list for inner and outer state.
        /// </summary>
        /// <returns>The list for inner and outer state.</returns>
        /// <param name="state">State.</param>
        List<ServiceCenter> GetListForInnerAndOuterState(State state)
        {
            try
            {
                ChangeServiceCenterManager changeServiceCenterMangager = new ChangeServiceCenterManager();
                // account is null when SetAccountData found no user; the manager is then skipped
                // and null leads to the not-found response.
                if (account != null && _serviceCenterList != null && _serviceCenterList.Count > 0)
                {
                    return changeServiceCenterMangager.GetStateList(_serviceCenterList, state, account);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Sets the service center not found.
        /// </summary>
        /// <returns>The service center not found.</returns>
        ServiceCenterResponse SetServiceCenterNotFound()
        {
            serviceCenterResponse.ServiceCenters = null;
            // The user-facing text for an empty filtered list comes from AppConstant, not from the
            // API.
            serviceCenterResponse.Message = AppConstant.YOU_CANNOT_SET_YOUR_SERVICE_CENTER;
            serviceCenterResponse.Status = false;
            return serviceCenterResponse;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Data layer event send response.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {

        }
        #endregion
    }
}
