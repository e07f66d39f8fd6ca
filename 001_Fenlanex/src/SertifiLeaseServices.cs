/*
 * Posts a SertifiLeaseModel to a fixed endpoint, returns the parsed reply, keeps it in ApiResponse
 * and raises ServiceEvent with the outcome. The model and token type of the latest call are stored
 * for the handler on the ServiceStatus helper, which can send the same request again. A 200 reply
 * is parsed and converted into event args. Any other status gets its args from CheckStatusCode,
 * and an exception yields the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class SertifiLeaseServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<SertifiLeaseResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Overwritten on each call, so a replay always uses the most recent model.
        /// </summary>
        private SertifiLeaseModel _sertifiLeaseModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.SERTIFI_LEASSE_URL;

        public SertifiLeaseServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task<Response<SertifiLeaseResponseModel>> PostSertifiLease(SertifiLeaseModel sertifiLeaseModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _sertifiLeaseModel = sertifiLeaseModel;

                // Returned as is, with Status false, on a non-200 reply or an exception.
                ApiResponse = new Response<SertifiLeaseResponseModel>
                {
                    Status = false,
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, sertifiLeaseModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<SertifiLeaseResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<SertifiLeaseResponseModel>.SetResponseResult(ApiResponse);

                    return ApiResponse;
                }
                else
                {
                    // The previous args are passed in and replaced by the helper's result for this
                    // status code.
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }

                return ApiResponse;
            }
            catch (Exception exception)
            {
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                return ApiResponse;
            }
            finally
            {
                // The event is raised unless the status is 401, after the return value is already
                // determined.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Starts a replay only when the helper reports Result 0 and a model has been stored.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _sertifiLeaseModel != null)
            {
                await ReServiceCallAsync(_sertifiLeaseModel);
            }
        }

        private async Task ReServiceCallAsync(SertifiLeaseModel sertifiLeaseModel)
        {
            // The replay's return value is discarded. Its outcome reaches callers only through
            // ServiceEvent and ApiResponse.
            await PostSertifiLease(sertifiLeaseModel, _callTokenType);
        }
    }
}
