/*
 * Posts a document-upload model and reports through ServiceEvent, leaving the parsed reply in
 * ApiResponse. Non-OK replies are handed to ServiceStatus.CheckStatusCode. When that object raises
 * OpeartaionEvent with Result 0, the handler uploads the stored model again with the stored token
 * type. Every call rewrites those fields, so the retry repeats the most recent upload.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class UploadDocumentService
    {
        #region "Private Attributes"
        /// <summary>
        /// Reused on every call and replaced on each path before the finally block raises it.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus;
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.UPLOAD_DOCUMENTS;
        /// <summary>
        /// Kept so the retry passes the same value to CheckStatusCode.
        /// </summary>
        private int _callTokenType;
        private UploadDocumentsModel _uploadDocumentsModel;
        #endregion

        #region "Public properties"
        public Response<UploadDocumentResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public UploadDocumentService()
        {
            _apiHelper = new ApiHelper();
            _serviceStatus = new ServiceStatus();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostUploadDocument(UploadDocumentsModel uploadDocumentsModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _uploadDocumentsModel = uploadDocumentsModel;
                // Status false stays unless a 200 reply is parsed, so failed calls leave this in
                // ApiResponse.
                ApiResponse = new Response<UploadDocumentResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(BaseApiURL, uploadDocumentsModel);
                // Exact match on OK; other 2xx codes go to the status check like errors do.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    ApiResponse = await ResponseContent<UploadDocumentResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<UploadDocumentResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // If the post throws, responseMessage is still null. Null is not Unauthorized, so
                // this Result 1 default is reported.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Suppresses the event on 401, so only the final attempt reports.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }

        }

        #endregion
        #region "Private Methods"
        /// <summary>
        /// Subscribed to this instance's ServiceStatus. Without Result 0 and an earlier upload,
        /// nothing is resent.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _uploadDocumentsModel != null)
            {
                await ReServiceCallAsync(_uploadDocumentsModel);
            }
        }
        private async Task ReServiceCallAsync(UploadDocumentsModel uploadDocumentsModel)
        {
            await PostUploadDocument(uploadDocumentsModel, _callTokenType);
        }

        #endregion
    }
}
