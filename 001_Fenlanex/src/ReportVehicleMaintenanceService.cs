/*
 * Posts a vehicle-maintenance report and reports the outcome through ServiceEvent, with the parsed
 * reply in ApiResponse. A non-OK status goes to ServiceStatus.CheckStatusCode. When that object
 * raises OpeartaionEvent with Result 0, the handler resends the last model with the last token
 * type. Both are stored in fields at the start of each call, so the retry sends the newest ones.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class ReportVehicleMaintenanceService
    {
        #region "Private Attributes"
        /// <summary>
        /// Reused for every call. The success parse, the status check or the catch replaces it
        /// before listeners receive it.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Saved so the retried call passes the same value to CheckStatusCode.
        /// </summary>
        private int _callTokenType;
        private ReportVehicleMaintenanceModel _reportVehicleMaintenanceModel;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.REPORT_VEHICALE_MAINTENANCE;
        private readonly ServiceStatus _serviceStatus;
        #endregion

        #region "Public properties"
        public Response<ReportVehicleMaintenanceResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public ReportVehicleMaintenanceService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        #endregion

        #region "Public Service Methods"
        public async Task PostReportVehicleMaintenance(ReportVehicleMaintenanceModel reportVehicleMaintenanceModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _reportVehicleMaintenanceModel = reportVehicleMaintenanceModel;
                // Placeholder with Status false, so ApiResponse reads as failed unless a 200 reply
                // is parsed.
                ApiResponse = new Response<ReportVehicleMaintenanceResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, reportVehicleMaintenanceModel);
                // Only 200 counts; 201, 204 and all other codes take the status-check path.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ReportVehicleMaintenanceResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<ReportVehicleMaintenanceResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Covers a throw from the post, which leaves responseMessage null. Null is not
                // Unauthorized, so this Result 1 default still reaches listeners.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Suppressed on 401, so only the final attempt reports.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Triggered by the ServiceStatus subscribed in the constructor. It retries once per event,
        /// and only with Result 0 and a stored model.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _reportVehicleMaintenanceModel != null)
            {
                await ReServiceCallAsync(_reportVehicleMaintenanceModel);
            }
        }
        private async Task ReServiceCallAsync(ReportVehicleMaintenanceModel reportVehicleMaintenanceModel)
        {
            await PostReportVehicleMaintenance(reportVehicleMaintenanceModel, _callTokenType);
        }
        #endregion
    }
}
