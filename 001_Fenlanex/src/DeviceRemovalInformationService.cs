/*
 * Posts a device-removal confirmation and reports the outcome through ServiceEvent, leaving the
 * parsed reply in ApiResponse. Non-OK replies go to ServiceStatus.CheckStatusCode. When that
 * object raises OpeartaionEvent with Result 0, the handler repeats the post with the model and
 * token type kept in fields. A new call replaces those fields, so the retry sends whichever model
 * came last.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class DeviceRemovalInformationService
    {
        #region "Private Attributes"
        /// <summary>
        /// One instance is reused for every post. It is set from the parsed reply, the status check
        /// or the catch, then sent to listeners unless the code was 401.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus;
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.DEVICE_REMOVAL_CONFIRMATION;
        /// <summary>
        /// Kept only so the retry can pass it back to CheckStatusCode on the second post.
        /// </summary>
        private int _callTokenType;
        private DeviceRemovalConfirmationModel _deviceRemoveConfirmationModel;
        #endregion

        #region "Public properties"
        public Response<DeviceRemovalConfirmationResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public DeviceRemovalInformationService()
        {
            _apiHelper = new ApiHelper();
            _serviceStatus = new ServiceStatus();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostDeviceRemovalconfirmation(DeviceRemovalConfirmationModel deviceRemoveConfirmationModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _deviceRemoveConfirmationModel = deviceRemoveConfirmationModel;
                // Starts each call from Status false, so ApiResponse shows failure unless a 200
                // reply is parsed.
                ApiResponse = new Response<DeviceRemovalConfirmationResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(BaseApiURL, deviceRemoveConfirmationModel);
                // Equality with OK means 201 or 204 also take the status-check path.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    ApiResponse = await ResponseContent<DeviceRemovalConfirmationResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<DeviceRemovalConfirmationResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // An exception before responseMessage is assigned leaves it null. A null message
                // is not Unauthorized, so this default failure with Result 1 is still reported.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Skips the event on 401, leaving the report to the retried call.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Retries only on Result 0 with a model already posted. The retry runs the same method, so
        /// its own non-OK reply can start another check.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _deviceRemoveConfirmationModel != null)
            {
                await ReServiceCallAsync(_deviceRemoveConfirmationModel);
            }
        }
        private async Task ReServiceCallAsync(DeviceRemovalConfirmationModel deviceRemoveConfirmationModel)
        {
            await PostDeviceRemovalconfirmation(deviceRemoveConfirmationModel, _callTokenType);
        }

        #endregion
    }
}
