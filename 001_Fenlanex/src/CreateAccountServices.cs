namespace FenlaNex
{
    using System;
    using System.Threading.Tasks;
    using Fenlanex;

    /// <summary>
    /// The create account services.
    /// </summary>
    public class CreateAccountServices
    {
        private ServiceEventArgs _serviceEventArg;

        private readonly ApiHelper _apiHelper;

        private readonly ServiceStatus _serviceStatus = new ServiceStatus();

        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;

        private CreateAccountModel _createAccountModel;

        /// <summary>
        /// base api url.
        /// </summary>
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.CREATE_ACCOUNT_SERVICES;

        /// <summary>
        /// The create account service event.
        /// </summary>
        public event EventHandler<ServiceEventArgs> ServiceEvent;

        /// <summary>
        /// Gets or sets the API response.
        /// </summary>
        public Response<CreateAccountResponseModel> ApiResponse { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAccountServices"/> class.
        /// </summary>
        public CreateAccountServices()
        {
            this._apiHelper = new ApiHelper();
            this._serviceEventArg = new ServiceEventArgs();
            // The handler posts the stored model again when OpeartaionEvent reports Result 0.
            this._serviceStatus.OpeartaionEvent += this.ServiceStatus_OpeartaionEventAsync;
        }

        /// <summary>
        /// The PostCreateAccountAsync.
        /// </summary>
        /// <param name="createAccountModel">Create account model.</param>
        /// <param name="tokenCallingType">Token calling type.</param>
        /// <returns>returns type</returns>
        public async Task<Response<CreateAccountResponseModel>> PostCreateAccount(CreateAccountModel createAccountModel, int tokenCallingType)
        {
            this._callTokenType = tokenCallingType;
            System.Net.Http.HttpResponseMessage responseMessage = null;
            try
            {
                // Kept for the re-send after a token refresh.
                _createAccountModel = createAccountModel;
                // Starts as failed; an OK response replaces it with the parsed content.
                this.ApiResponse = new Response<CreateAccountResponseModel>
                {
                    Status = false
                };
                responseMessage = await this._apiHelper.InvokePostAPI<CreateAccountModel>(_baseApiURL, createAccountModel);
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this.ApiResponse = await ResponseContent<CreateAccountResponseModel>.ResponseContentAsync(responseMessage);
                    this._serviceEventArg = ResponseContent<CreateAccountResponseModel>.SetResponseResult(this.ApiResponse);
                }
                else
                {
                    // Non-OK codes go to ServiceStatus with this call's tokenCallingType.
                    this._serviceEventArg = this._serviceStatus.CheckStatusCode(responseMessage, this._serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                this._serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401. A completed re-send raises its own. A subscriber is required, or this throws.
                if (responseMessage?.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    this.ServiceEvent(this, this._serviceEventArg);
                }
            }

            // Returned in every case. On 401 the caller gets Status false, and a later re-send
            // updates ApiResponse.
            return this.ApiResponse;
        }

        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _createAccountModel != null)
            {
                await this.ReServiceCallAsync(_createAccountModel);
            }
        }

        private async Task ReServiceCallAsync(CreateAccountModel createAccountModel)
        {
            await this.PostCreateAccount(createAccountModel, this._callTokenType);
        }
    }
}
