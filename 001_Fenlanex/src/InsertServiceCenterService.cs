/*
 * Posts a new service-center model and reports the outcome through ServiceEvent, with the parsed
 * reply in ApiResponse. On a non-OK status, ServiceStatus.CheckStatusCode decides the event args.
 * If that object raises OpeartaionEvent with Result 0, the handler reposts the stored model with
 * the stored token type. Because these live in fields, a second call on the same instance changes
 * what a later retry sends.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class InsertServiceCenterService
    {
        #region "Private Attributes"
        /// <summary>
        /// Reused by every call; it ends up as the parsed result, the status-check result or the
        /// default failure.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Kept for the retry, which hands it back to CheckStatusCode.
        /// </summary>
        private int _callTokenType;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.INSERT_SERVICE_CENTER;
        private InsertServiceCenterModel _insertServiceCenterModel;
        private readonly ServiceStatus _serviceStatus;
        #endregion

        #region "Public properties"
        public Response<InsertServiceCenterResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public InsertServiceCenterService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostInsertServiceCenter(InsertServiceCenterModel insertServiceCenterModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _insertServiceCenterModel = insertServiceCenterModel;
                // Reset to Status false before each post, so non-200 and exception paths leave a
                // failed response.
                ApiResponse = new Response<InsertServiceCenterResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, insertServiceCenterModel);
                // Equality with OK sends 201 or 204 to the status check as well.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    ApiResponse = await ResponseContent<InsertServiceCenterResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<InsertServiceCenterResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // An exception from the post leaves responseMessage null. Null is not
                // Unauthorized, so this Result 1 default message is reported.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401; the retried call raises it instead.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Fires when this instance's ServiceStatus raises OpeartaionEvent. It retries only on
        /// Result 0 and only after at least one post.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _insertServiceCenterModel != null)
            {
                await ReServiceCallAsync(_insertServiceCenterModel);
            }
        }
        private async Task ReServiceCallAsync(InsertServiceCenterModel insertServiceCenterModel)
        {
            await PostInsertServiceCenter(insertServiceCenterModel, _callTokenType);
        }
        #endregion
    }
}
