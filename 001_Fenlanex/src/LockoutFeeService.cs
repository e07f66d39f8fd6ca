/*
 * Posts a lockout-fee request to a fixed endpoint and reports the outcome through ServiceEvent.
 * The request and token type are saved first. A 200 body is then parsed into ApiResponse, and any
 * other status goes to ServiceStatus.CheckStatusCode. When that ServiceStatus raises
 * OpeartaionEvent with Result 0, the saved request is posted again through PostLockoutFee. Finally
 * raises the event for every response except 401.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class LockoutFeeService
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Static, built once from the base address and the lockout-fee path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.GET_LOCKOUT_FEE);
        private int _callTokenType;
        /// <summary>
        /// The request a resend will post; replaced on each call.
        /// </summary>
        private LockoutFeeModel _lockoutFeeModel;

        public Response<LockoutFeeResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public LockoutFeeService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostLockoutFee(LockoutFeeModel lockoutFeeModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _lockoutFeeModel = lockoutFeeModel;
                // Status false placeholder, so failed calls never show the previous call's fee
                // data.
                ApiResponse = new Response<LockoutFeeResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<LockoutFeeModel>(_baseApiURL, lockoutFeeModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<LockoutFeeResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<LockoutFeeResponseModel>.SetResponseResult(ApiResponse);
                    // The early return still runs finally, so ServiceEvent fires with the parsed
                    // result.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Any failure yields Result 1 with the default message. The event is raised here
                // only when no response came back, so it is never raised twice.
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
            return;
        }
        /// <summary>
        /// Resends only on Result 0 with a stored request, using the latest request and token type.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_lockoutFeeModel != null)
                {
                    await ReServiceCallAsync(_lockoutFeeModel);
                }
            }
        }
        private async Task ReServiceCallAsync(LockoutFeeModel lockoutFeeModel)
        {
            await PostLockoutFee(lockoutFeeModel, _callTokenType);
        }
    }
}
