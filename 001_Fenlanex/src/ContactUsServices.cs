namespace FenlaNex
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Fenlanex;

    /// <summary>
    /// The contact us services.
    /// </summary>
    public class ContactUsServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus = new ServiceStatus();
        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;
        private ContactUsModel _contactUsModel;

        /// <summary>
        /// The ApiResponse.
        /// </summary>
        public Response<ContactUsResponseModel> ApiResponse { get; set; }

        /// <summary>
        /// The base ApiURL.
        /// </summary>
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.CONTACTUS_SERVICES;

        /// <summary>
        /// The contact us service event.
        /// </summary>
        public event EventHandler<ServiceEventArgs> ServiceEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactUsServices"/> class.
        /// </summary>
        public ContactUsServices()
        {
            this._apiHelper = new ApiHelper();
            this._serviceEventArg = new ServiceEventArgs();
            // A Result of 0 from OpeartaionEvent makes the handler post the last contact request
            // again.
            this._serviceStatus.OpeartaionEvent += this.ServiceStatus_OpeartaionEventAsync;
        }

        /// <summary>
        /// Posts the contact us.
        /// </summary>
        /// <param name="contactUsModel">The Contact us model.</param>
        /// <param name="tokenCallingType">Type of the token calling.</param>
        public async Task PostContactUs(ContactUsModel contactUsModel, int tokenCallingType)
        {
            this._callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                // Stored so the re-send after a token refresh posts the same request.
                _contactUsModel = contactUsModel;
                // Reset to failed on every call, so an earlier result never leaks into this one.
                this.ApiResponse = new Response<ContactUsResponseModel>
                {
                    Status = false
                };
                responseMessage = await this._apiHelper.InvokePostAPI<ContactUsModel>(_baseApiURL, contactUsModel);
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this.ApiResponse = await ResponseContent<ContactUsResponseModel>.ResponseContentAsync(responseMessage);
                    this._serviceEventArg = ResponseContent<ContactUsResponseModel>.SetResponseResult(this.ApiResponse);
                }
                else
                {
                    // Non-OK codes are passed to ServiceStatus along with this call's
                    // tokenCallingType.
                    this._serviceEventArg = this._serviceStatus.CheckStatusCode(responseMessage, this._serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                this._serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Skipped on 401; a completed re-send raises its own event. Without a subscriber this invocation throws.
                if (responseMessage?.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {

                    this.ServiceEvent(this, this._serviceEventArg);
                }
            }
        }

        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            // Only re-sends when a request was posted before.
            if (e.Result == 0 && _contactUsModel != null)
            {
                await this.ReServiceCallAsync(_contactUsModel);
            }
        }

        private async Task ReServiceCallAsync(ContactUsModel contactUsModel)
        {
            await this.PostContactUs(contactUsModel, this._callTokenType);
        }
    }
}
