using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;

namespace Fenlanex
{
    /// <summary>
    /// Searches for service centres near a postal code; on a 401 it repeats the search after a
    /// token refresh.
    /// </summary>
    public class ChangeServiceCenterService
    {
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        public Response<ChangeServiceCenterResponseModel> ApiResponse { get; set; }

        private ServiceEventArgs _serviceEventArg;

        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;
        private readonly ServiceStatus _serviceStatus;

        private ChangeServiceCenterModel _changeServiceCenter;

        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.CHANGE_SERVICE_CENTER;

        /// <summary>
        /// Service to Fetch Changeservice Center.
        /// </summary>
        public ChangeServiceCenterService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostChangeServiceCenter(ChangeServiceCenterModel changeServiceCenter, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                // Kept so the search can be resent once the token has been refreshed.
                _changeServiceCenter = changeServiceCenter;

                // Reset so that a failed call leaves Status false and not the previous list.
                ApiResponse = new Response<ChangeServiceCenterResponseModel>()
                {
                    Status = false
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, changeServiceCenter);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ChangeServiceCenterResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<ChangeServiceCenterResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Skipped for a 401 so the listener hears only the repeated search. A thrown call
                // reports its failure. ServiceEvent must have a subscriber or this throws.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Service Status Call
        /// </summary>
        /// <param name="sender">Object </param>
        /// <param name="e"> Parameters </param>
        /// <returns></returns>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            // Resends only when the refresh succeeded and a request was actually made.
            if (e.Result == 0 && _changeServiceCenter != null)
            {
                await ReServiceCallAsync(_changeServiceCenter);
            }
        }

        /// <summary>
        /// Repeat the service call after the token refresh
        /// </summary>
        /// <param name="changeServiceCenter"> changeservicecenter object </param>
        /// <returns></returns>
        private async Task ReServiceCallAsync(ChangeServiceCenterModel changeServiceCenter)
        {
            await PostChangeServiceCenter(changeServiceCenter, _callTokenType);
        }
    }
}
