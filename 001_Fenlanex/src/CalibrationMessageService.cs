/*
 * Posts a calibration message model to the calibration endpoint and reports the outcome through
 * ServiceEvent. A 200 reply is read into ApiResponse and turned into event args. Any other code
 * goes to ServiceStatus, which on a 401 fetches a new token; if that works, its OpeartaionEvent
 * makes this class post the stored model again with the stored token calling type. The model and
 * token type are kept in fields between the first call and that re-send.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;

namespace Fenlanex
{
    public class CalibrationMessageService
    {
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        public Response<CalibrationMessageResponseModel> ApiResponse { get; set; }

        private ServiceEventArgs _serviceEventArg;

        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;
        private readonly ServiceStatus _serviceStatus;

        /// <summary>
        /// Kept so the re-send after a token refresh can post the same model again.
        /// </summary>
        private CalibrationMessageModel _calibrationMessageModel;

        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.CALIBRATION_MESSAGE;

        public CalibrationMessageService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            // Subscribed once here, so each successful token refresh in this service's own
            // ServiceStatus triggers a re-post.
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostCalibrationMessage(CalibrationMessageModel calibrationMessageModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _calibrationMessageModel = calibrationMessageModel;

                // Reset before the request so that a failed or non-200 call leaves Status false
                // rather than the previous result.
                ApiResponse = new Response<CalibrationMessageResponseModel>()
                {
                    Status = false
                };

                responseMessage = await _apiHelper.InvokePostAPI(BaseApiURL, calibrationMessageModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<CalibrationMessageResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<CalibrationMessageResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    // For a 401 the args come back unchanged and the finally block skips raising;
                    // for other codes they carry Result 1 and a message.
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Result 1 marks failure, matching what ServiceStatus sets for non-401 errors.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // ServiceEvent is not raised for a 401, because the result comes from the repeated
                // request. A call that threw reports its failure. An unsubscribed event throws
                // here.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Re-sends only when the refresh reported Result 0 and a model was stored; other results
        /// do nothing here.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if(e.Result == 0 && _calibrationMessageModel != null)
            { await ReServiceCallAsync(_calibrationMessageModel); }
        }

        private async Task ReServiceCallAsync(CalibrationMessageModel calibrationMessageModel)
        {
            // Goes through the full post again, so another 401 starts another refresh cycle.
            await PostCalibrationMessage(calibrationMessageModel, _callTokenType);
        }
    }
}
