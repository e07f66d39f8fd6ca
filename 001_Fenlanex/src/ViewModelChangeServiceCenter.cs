/*
 * Runs the change-service-center flow for the view: it checks connectivity, validates or posts the
 * request directly, and reports the outcome through OperationEvent. ChangeServiceAPIcall posts at
 * once for a current-location search that has a postal code. Otherwise it hands the model to
 * ValidationChangeServiceCenter, whose event posts the stored model when validation returns 0. The
 * service's ServiceEvent then passes the API response to ChangeServiceCenterData for state-wise
 * filtering and raises OperationEvent with operation 1 and result 0 or 1. The account used for the
 * default name and address is loaded separately, so SetAccountData must run before those getters
 * return anything.
 */
namespace Fenlanex
{
    using System;
    using FenlaNex;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Plugin.Connectivity;

    /// <summary>
    /// Change service center.
    /// </summary>
    public class ViewModelChangeServiceCenter
    {
        #region Fields
        #region readonly field
        readonly ChangeServiceCenterService _changeServiceCenterService;
        readonly ValidationChangeServiceCenter _validationChangeServiceCenter;
        readonly DataLayer _dataLayer;
        /// <summary>
        /// Constructing it runs its own account lookup; that account is separate from this class's
        /// account field.
        /// </summary>
        readonly ChangeServiceCenterData _changeServiceCenterData;
        #endregion
        #region Private field
        /// <summary>
        /// Holds the latest API response, copied from the service each time ServiceEvent fires.
        /// </summary>
        Response<ChangeServiceCenterResponseModel> _serviceCenterAPIResponse = null;
        /// <summary>
        /// Set by ChangeServiceAPIcall before validation starts, so the validation callback can
        /// post the same model.
        /// </summary>
        ChangeServiceCenterModel _changeServiceCenterModel = null;
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Replaced on each service response; success and not-found outcomes return
        /// ChangeServiceCenterData's shared object.
        /// </summary>
        public ServiceCenterResponse serviceCenterResponse;
        /// <summary>
        /// The account.
        /// </summary>
        public Account account;

        /// <summary>
        /// The service center list.
        /// </summary>
        public List<ServiceCenter> ServiceCenterlist;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Fenlanex.ViewModelChangeServiceCenter"/> class.
        /// </summary>
        public ViewModelChangeServiceCenter()
        {
            _validationChangeServiceCenter = new ValidationChangeServiceCenter();
            // Each instance subscribes its own handlers to the objects it creates, so events reach
            // only this view model.
            _validationChangeServiceCenter.validationEvent += ValidationChangeServiceCenter_validationEvent;
            _changeServiceCenterService = new ChangeServiceCenterService();
            _changeServiceCenterService.ServiceEvent += ChangeServiceCenterService_ServiceEvent;
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _changeServiceCenterData = new ChangeServiceCenterData();
        }

        void ValidationChangeServiceCenter_validationEvent(object sender, ValidationEventArgs e)
        {
            // 0 means validation passed and the stored model is posted. Any other result raises
            // OperationEvent with operation 0 and result 1, carrying the validation message.
            if (e.Result == 0)
            {
                // The Task is not awaited; it is passed to Console.WriteLine, which prints the
                // Task's text form, and the outcome arrives later through ServiceEvent.
                Console.WriteLine(ServiceCallAsync(_changeServiceCenterModel));
            }
            else
            {
                SetViewModelEventArg(e.Message, 0, 1);
            }
        }
        #endregion

        #region Public Method
		/// <summary>
		/// Must run before SetServiceCenterName or SetDefultServiceCenterAddress, which return
		/// empty strings while account is null.
		/// </summary>
		public void SetAccountData()
        {
            try
            {
				AccountDB objAccountDB = new AccountDB();
                account = objAccountDB.Account;
            }
            catch (Exception ex)
            {
                // On failure only the stack trace is logged and account keeps its previous value.
                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Changes the service center service event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void ChangeServiceCenterService_ServiceEvent(object sender, ServiceEventArgs e)
        {
            _serviceCenterAPIResponse = _changeServiceCenterService.ApiResponse;
            // The filtered response's Status selects the result code: 0 when centers were found, 1
            // otherwise, both with operation 1.
            serviceCenterResponse = _changeServiceCenterData.FindStateWiseData(_serviceCenterAPIResponse);
            if (serviceCenterResponse.Status)
            {
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, serviceCenterResponse.Message, 1, 0);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, serviceCenterResponse.Message, 1, 1);
            }
        }

        /// <summary>
        /// Servicecalls the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="changeServiceCenterModel">Change service center model.</param>
        public async Task ServiceCallAsync(ChangeServiceCenterModel changeServiceCenterModel)
        {
            // The response is read in the ServiceEvent handler from the service's ApiResponse, not
            // from this Task.
            await _changeServiceCenterService.PostChangeServiceCenter(changeServiceCenterModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// Changes the AP ICall.
        /// </summary>
        /// <param name="changeServiceCenterModel">Change service center model.</param>
        /// <param name="IsCurrentLocation"></param>
        public void ChangeServiceAPIcall(ChangeServiceCenterModel changeServiceCenterModel, bool IsCurrentLocation)
        {
            // Offline requests raise operation 3 with result 1 and send nothing.
            if (CrossConnectivity.Current.IsConnected)
            {
                // Stored before branching, so the validation callback can post this model later.
                _changeServiceCenterModel = changeServiceCenterModel;
                // A current-location search skips validation and needs only a non-empty postal
                // code.
                if (IsCurrentLocation)
                {
                    if (!string.IsNullOrEmpty(changeServiceCenterModel.PostalCode))
                    {
                        Console.WriteLine(ServiceCallAsync(changeServiceCenterModel));
                    }
                    else
                    {
                        EventInvoke.Instance.SetViewModelEventArg(OperationEvent, "Invalid zip code", 0, 1);
                    }
                }
                else
                {
                    // The outcome arrives through validationEvent; the model is posted only if
                    // that event reports 0.
                    _validationChangeServiceCenter.CahngeServiceCenterValidation(changeServiceCenterModel);
                }
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }
        #endregion

        #region Bind Center List
        /// <summary>
        /// Sets the name of the service center.
        /// </summary>
        /// <returns>The service center name.</returns>
        public string SetServiceCenterName()
        {
            var serviceCenterName = string.Empty;
            try
            {
                if (account != null)
                {
                    // Empty string is returned when account is null.
                    serviceCenterName = account.SVCName;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return serviceCenterName;
        }

        /// <summary>
        /// Sets the defult service center address.
        /// </summary>
        /// <returns>The defult service center address.</returns>
        public string SetDefultServiceCenterAddress()
        {
            var address = string.Empty;
            try
            {
                if (account != null)
                {
                    // Hands the account's five address parts to AddressMananger for formatting.
                    return AddressMananger.SetServiceCenterAddress(account.SVCAddressLine1, account.SVCAddressLine2, account.SVCCity, account.SVCStateCode, account.SVCPostalCode);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // Reached with an empty string when account is null or the formatting throws.
            return address;
        }
        #endregion

        #region Response Handler
        /// <summary>
        /// Occurs when operation event.
        /// </summary>
        public event EventHandler<OperationEventArgs> OperationEvent;

        /// <summary>
        /// Sets the view model event argument.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="operationValue">Operation value.</param>
        /// <param name="result">Result.</param>
        void SetViewModelEventArg(string message, int operationValue, int result)
        {
            var operationEventArg = new OperationEventArgs()
            {
                Message = message,
                Opeartaion = operationValue,
                Result = result
            };
            // Invoke throws NullReferenceException if OperationEvent has no subscriber, so the
            // view must subscribe before a failed validation is reported.
            OperationEvent.Invoke(this, operationEventArg);
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Datalayer the event send response.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {

        }
        #endregion
    }
}
