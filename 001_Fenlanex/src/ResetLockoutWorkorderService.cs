/*
 * Posts a reset-lockout work-order request, reports the outcome through ServiceEvent and also
 * returns ApiResponse. The request and token type are stored in fields. A 200 body is parsed into
 * ApiResponse, and other statuses go to ServiceStatus.CheckStatusCode. When that ServiceStatus
 * raises OpeartaionEvent with Result 0, the stored request is posted again. A result from such a
 * resend updates the ApiResponse property and raises ServiceEvent, but cannot change the value the
 * first call already returned.
 */
using FenlaNex;
using Fenlanex;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ResetLockoutWorkorderService
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Computed once per type from the base address and the work-order path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.CREATE_RESET_LOCKOUT_WORK_ORDER);
        private int _callTokenType;
        /// <summary>
        /// Returned by PostResetLockoutWorkorder and also readable after ServiceEvent fires; a
        /// resend replaces it.
        /// </summary>
        public Response<ResetLockoutWorkorderResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;
        private ResetLockoutWorkorderModel _resetLockoutWorkorderModel;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public ResetLockoutWorkorderService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task<Response<ResetLockoutWorkorderResponseModel>> PostResetLockoutWorkorder(ResetLockoutWorkorderModel resetLockoutWorkorderModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _resetLockoutWorkorderModel = resetLockoutWorkorderModel;
                // Status false placeholder. This is the value returned for any non-200 response or
                // exception, including a 401 whose resend finishes later.
                ApiResponse = new Response<ResetLockoutWorkorderResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<ResetLockoutWorkorderModel>(_baseApiURL, resetLockoutWorkorderModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ResetLockoutWorkorderResponseModel>.ResponseContentAsync(responseMessage);
                    // Uses if/else rather than an early return, so control always reaches the
                    // final return with ApiResponse.
                    _serviceEventArg = ResponseContent<ResetLockoutWorkorderResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    // For a 401 no event is raised here, so a caller awaiting this method gets the
                    // placeholder and must wait for ServiceEvent.
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Any exception gives Result 1 and the default message. The event is raised here
                // only when no response arrived; otherwise finally raises it unless the status was
                // 401.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                if (responseMessage == null)
                {
                    ServiceEvent(this, _serviceEventArg);
                }
            }
            finally
            {
                if (responseMessage != null)
                {
                    if (responseMessage.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            // Returns the property as it stands, which is parsed data only after a 200.
            return ApiResponse;
        }
        /// <summary>
        /// Resends only on Result 0 with a stored request, using the most recent request and token
        /// type.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_resetLockoutWorkorderModel != null)
                {
                    await ReServiceCallAsync(_resetLockoutWorkorderModel);
                }
            }
        }
        /// <summary>
        /// Re-enters the public method; its returned value is discarded, so results reach callers
        /// through ServiceEvent and ApiResponse.
        /// </summary>
        private async Task ReServiceCallAsync(ResetLockoutWorkorderModel resetLockoutWorkorderModel)
        {
            await PostResetLockoutWorkorder(resetLockoutWorkorderModel, _callTokenType);
        }
    }
}
