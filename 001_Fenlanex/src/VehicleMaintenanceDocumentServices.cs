/*
 * Posts a vehicle-maintenance document model and reports the outcome through ServiceEvent, leaving
 * the parsed reply in ApiResponse. Non-OK replies go to ServiceStatus.CheckStatusCode. When that
 * object raises OpeartaionEvent with Result 0, the handler posts the stored model again with the
 * stored token type. Each call overwrites those fields, so a retry sends the latest model.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class VehicleMaintenanceDocumentServices
    {
        #region "Private Attributes"
        /// <summary>
        /// One args object per instance, replaced by the parse, the status check or the catch
        /// before being raised.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Kept for the retry, which passes it to CheckStatusCode again.
        /// </summary>
        private int _callTokenType;
        private VehicleMaintenanceDocumentModel _vehicleMaintenanceDocumentModel;
        /// <summary>
        /// Built from the same constant as ReportVehicleMaintenanceService's URL, so both classes
        /// post to one address.
        /// </summary>
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.REPORT_VEHICALE_MAINTENANCE;
        private readonly ServiceStatus _serviceStatus;
        #endregion

        #region "Public properties"
        public Response<VehicleMaintenanceDocumentResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public VehicleMaintenanceDocumentServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostReportVehicleMaintenance(VehicleMaintenanceDocumentModel VehicleMaintenanceDocumentModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _vehicleMaintenanceDocumentModel = VehicleMaintenanceDocumentModel;
                // Placeholder with Status false, kept when the reply is not 200 or the call
                // throws.
                ApiResponse = new Response<VehicleMaintenanceDocumentResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, VehicleMaintenanceDocumentModel);
                // Only 200 is success; any other code goes to CheckStatusCode.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<VehicleMaintenanceDocumentResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<VehicleMaintenanceDocumentResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // A throw from the post leaves responseMessage null. Since null is not
                // Unauthorized, this Result 1 default is still raised.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401; the retried call reports instead.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Handler for the constructor's subscription. It retries only with Result 0 and a model
        /// already posted, calling the same public method again.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _vehicleMaintenanceDocumentModel != null)
            {
                await ReServiceCallAsync(_vehicleMaintenanceDocumentModel);
            }
        }
        private async Task ReServiceCallAsync(VehicleMaintenanceDocumentModel VehicleMaintenanceDocumentModel)
        {
            await PostReportVehicleMaintenance(VehicleMaintenanceDocumentModel, _callTokenType);
        }
        #endregion
    }
}
