/*
 * Posts a de-install model and reports the outcome through ServiceEvent; callers read the parsed
 * reply from ApiResponse, since the method returns no value. A non-OK reply goes to
 * ServiceStatus.CheckStatusCode. When that object raises OpeartaionEvent with Result 0, the
 * handler resends the stored model with the stored token type, so each call must first save both
 * in fields.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class DeInstallService
    {
        #region "Private Attributes"
        /// <summary>
        /// Shared by every call on this instance. Whichever branch runs last replaces it before the
        /// event fires.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus;
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.DEINSTALL;
        private int _callTokenType;
        /// <summary>
        /// Overwritten by each call, so a retry always resends the most recent model.
        /// </summary>
        private DeInstallModel _deInstallModel;
        #endregion

        #region "Public properties"
        public Response<DeInstallResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public DeInstallService()
        {
            _apiHelper = new ApiHelper();
            _serviceStatus = new ServiceStatus();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostDeinstall(DeInstallModel deInstallModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _deInstallModel = deInstallModel;
                // Placeholder with Status false, left in place when the reply is not 200 or an
                // exception occurs.
                ApiResponse = new Response<DeInstallResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(BaseApiURL, deInstallModel);
                // Any code other than 200, other 2xx included, goes to the status check.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    ApiResponse = await ResponseContent<DeInstallResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<DeInstallResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Also reached when the post throws before responseMessage is set. A null message
                // is not Unauthorized, so listeners still get this default failure with Result 1.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401; the retry reports instead.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }

        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Event handler for the ServiceStatus created in the constructor. A Result other than 0,
        /// or no earlier post, means no retry.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _deInstallModel != null)
            {
                await ReServiceCallAsync(_deInstallModel);
            }
        }
        private async Task ReServiceCallAsync(DeInstallModel deInstallModel)
        {
            await PostDeinstall(deInstallModel, _callTokenType);
        }

        #endregion
    }
}
