namespace Fenlanex
{
    using System;
    using FenlaNex;
    using Plugin.Connectivity;

    /// <summary>
    /// View model insert servicecenter.
    /// </summary>
    public class ViewModelInsertServicecenter
    {
        #region Field
        /// <summary>
        /// The insert service center model.
        /// </summary>
        InsertServiceCenterModel _insertServiceCenterModel = null;

        /// <summary>
        /// The insert service center service.
        /// </summary>
        readonly InsertServiceCenterService _insertServiceCenterService;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the insert service center API response.
        /// </summary>
        /// <value>The insert service center API response.</value>
        public Response<InsertServiceCenterResponseModel> InsertServiceCenterAPIResponse { get; set; }

        /// <summary>
        /// The account.
        /// </summary>
        public Account account;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Fenlanex.ViewModelInsertServicecenter"/> class.
        /// </summary>
        public ViewModelInsertServicecenter()
        {
            _insertServiceCenterService = new InsertServiceCenterService();
            // Completion of the insert request is reported through this handler.
            _insertServiceCenterService.ServiceEvent += InsertServiceCenterService_ServiceEvent;
        }
        #endregion

        /// <summary>
        /// Insert service center service event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void InsertServiceCenterService_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Keeps the raw reply for the view, then forwards the service's message and result
            // under operation 1.
            InsertServiceCenterAPIResponse = _insertServiceCenterService.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 1, e.Result);
        }

        /// <summary>
        /// Servicecalls the async.
        /// </summary>
        /// <param name="insertServiceCenterModel">Insert service center model.</param>
        async void ServiceCallAsync(InsertServiceCenterModel insertServiceCenterModel)
        {
            await _insertServiceCenterService.PostInsertServiceCenter(insertServiceCenterModel, AppConstant.GETTOKEN);
        }

        /// <summary>
        /// Insert Servic center Service call.
        /// </summary>
        /// <param name="insertServiceCenterModel">Insert service center model.</param>
        public void InsertServicCenterServiceCall(InsertServiceCenterModel insertServiceCenterModel)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Stored before the null check, so a null request also replaces the previous one.
                _insertServiceCenterModel = insertServiceCenterModel;
                if (insertServiceCenterModel != null)
                {
                    // Not awaited; the result comes back through
                    // InsertServiceCenterService_ServiceEvent.
                    ServiceCallAsync(insertServiceCenterModel);
                }
                else
                {
                    // A null selection is reported as operation 3, result 1, and no request is
                    // sent.
                    EventInvoke.Instance.SetViewModelEventArg(OperationEvent, "Please select service center", 3, 1);
                }
            }
            else
            {
                // Offline uses the same operation 3, result 1 pair as a missing selection.
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }
        #region Response Handler
        /// <summary>
        /// Occurs when operation event.
        /// </summary>
        public event EventHandler<OperationEventArgs> OperationEvent;
        #endregion
    }
}
