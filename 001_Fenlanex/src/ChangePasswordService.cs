namespace FenlaNex
{
    using System;
    using System.Threading.Tasks;
    using Fenlanex;

    /// <summary>
    /// The change password service
    /// </summary>
    public class ChangePasswordService
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus = new ServiceStatus();
        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;
        private ChangePasswordModel _changePasswordModel;

        /// <summary>
        /// Gets or sets the change password API response.
        /// </summary>
        public Response<ChangePasswordResponseModel> ApiResponse { get; set; }

        /// <summary>
        /// The base API url.
        /// </summary>
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.CHANGE_PASSWORD;

        /// <summary>
        /// The change password service event.
        /// </summary>
        public event EventHandler<ServiceEventArgs> ServiceEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordService"/> class.
        /// </summary>
        public ChangePasswordService()
        {
            this._apiHelper = new ApiHelper();
            this._serviceEventArg = new ServiceEventArgs();
            // The handler re-posts the stored model whenever OpeartaionEvent reports Result 0.
            this._serviceStatus.OpeartaionEvent += this.ServiceStatus_OpeartaionEventAsync;
        }

        /// <summary>
        /// Posts the change password.
        /// </summary>
        /// <param name="changePasswordModel">Change password model.</param>
        /// <param name="tokenCallingType">Token calling type.</param>
        /// <returns>A task that completes when the call has finished.</returns>
        public async Task PostChangePassword(ChangePasswordModel changePasswordModel, int tokenCallingType)
        {
            this._callTokenType = tokenCallingType;
            System.Net.Http.HttpResponseMessage responseMessage = null;
            try
            {
                // Remembered for the re-send after a token refresh.
                _changePasswordModel = changePasswordModel;
                // Starts as failed; only an OK response replaces it with the parsed content.
                this.ApiResponse = new Response<ChangePasswordResponseModel>
                {
                    Status = false
                };
                responseMessage = await this._apiHelper.InvokePostAPI<ChangePasswordModel>(BaseApiURL, changePasswordModel);
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this.ApiResponse = await ResponseContent<ChangePasswordResponseModel>.ResponseContentAsync(responseMessage);
                    this._serviceEventArg = ResponseContent<ChangePasswordResponseModel>.SetResponseResult(this.ApiResponse);
                }
                else
                {
                    // Any non-OK code goes to ServiceStatus, which builds the event arguments for
                    // this call.
                    this._serviceEventArg = this._serviceStatus.CheckStatusCode(responseMessage, this._serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                this._serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401; a completed re-send raises its own.
                // A subscriber must already be attached, or this invocation throws.
                if (responseMessage?.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    this.ServiceEvent(this, this._serviceEventArg);
                }
            }
        }

        //// callled after token is expired
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            // A null stored model means nothing was posted yet, so there is nothing to re-send.
            if (e.Result == 0 && _changePasswordModel != null)
            {
                await this.ReServiceCallAsync(_changePasswordModel);
            }
        }

        private async Task ReServiceCallAsync(ChangePasswordModel changePasswordModel)
        {
            await this.PostChangePassword(changePasswordModel, this._callTokenType);
        }
    }
}
