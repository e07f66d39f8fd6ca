/*
 * Posts an extend-lease request to a fixed endpoint and reports the outcome through ServiceEvent.
 * PostExtendLease records the request and token type. It fills ApiResponse from a 200 body and
 * sends every other status to ServiceStatus.CheckStatusCode. That ServiceStatus's OpeartaionEvent,
 * when it reports Result 0, triggers ReServiceCallAsync, which calls PostExtendLease again with
 * the stored request. Events for 401 are left to that resend.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class ExtendLeaseServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Shared by all instances and computed once from the base address and the extend-lease
        /// path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.EXTEND_LEASE);
        private int _callTokenType;
        public Response<ExtendLeaseResponseModel> ApiResponse { get; set; }

        private readonly ServiceStatus _serviceStatus;
        /// <summary>
        /// Last request posted, reused when a resend is triggered.
        /// </summary>
        private ExtendLeaseModel _extendLeaseModel;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public ExtendLeaseServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostExtendLease(ExtendLeaseModel extendLeaseModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _extendLeaseModel = extendLeaseModel;
                // Placeholder with Status false, so callers see a failed state until a 200 body is
                // parsed.
                ApiResponse = new Response<ExtendLeaseResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<ExtendLeaseModel>(_baseApiURL, extendLeaseModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ExtendLeaseResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<ExtendLeaseResponseModel>.SetResponseResult(ApiResponse);
                    // The early return still passes through finally, where ServiceEvent is raised.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Covers any failure, including an unreadable 200 body. It raises the event
                // directly only when no response exists, since finally handles the other cases,
                // except 401.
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
                        // Not raised for 401, where the resend reports instead; a call that throws
                        // before a response raises it in catch.
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Resends on Result 0 when a request is stored; any other result leaves the failed call
        /// with no further event from this class.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_extendLeaseModel != null)
                {
                    await ReServiceCallAsync(_extendLeaseModel);
                }
            }
        }
        private async Task ReServiceCallAsync(ExtendLeaseModel extendLeaseModel)
        {
            // Passes the saved token type so the resend matches the original call.
            await PostExtendLease(extendLeaseModel, _callTokenType);
        }
    }
}
