namespace FenlaNex
{
    using System;
    using System.Threading.Tasks;
    using Fenlanex;

    /// <summary>
    /// The App Version Services
    /// </summary>
    public class AppVersionServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus = new ServiceStatus();
        /// <summary>
        /// The tokenCallingType of the last call, passed again on a re-send.
        /// </summary>
        private int _callTokenType;
        private AppVersionModel _appVersionModel;

        /// <summary>
        /// The BaseApiURL
        /// </summary>
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.APP_VERSION;

        /// <summary>
        /// Gets or sets the App Version API Response
        /// </summary>
        public Response<AppVersionResponseModel> ApiResponse { get; set; }

        /// <summary>
        /// The AppVersionServices ServiceEvent
        /// </summary>
        public event EventHandler<ServiceEventArgs> ServiceEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppVersionServices"/> class.
        /// </summary>
        public AppVersionServices()
        {
            this._apiHelper = new ApiHelper();
            this._serviceEventArg = new ServiceEventArgs();
            // When ServiceStatus raises OpeartaionEvent with Result 0, the handler posts the last
            // model again.
            this._serviceStatus.OpeartaionEvent += this.ServiceStatus_OpeartaionEventAsync;
        }

        /// <summary>
        /// Post the some paramaters to retrive the App Version API
        /// </summary>
        /// <param name="AppVersionModel">The App Version Model</param>
        /// <param name="tokenCallingType">The Token Calling Type</param>
        /// <returns>A task that completes when the call has finished.</returns>
        public async Task PostAppVersion(AppVersionModel AppVersionModel, int tokenCallingType)
        {
            this._callTokenType = tokenCallingType;
            System.Net.Http.HttpResponseMessage responseMessage = null;
            try
            {
                // Kept so the re-send can post the same model without the caller.
                _appVersionModel = AppVersionModel;
                // Starts as failed, so after any error ApiResponse still reads Status false.
                this.ApiResponse = new Response<AppVersionResponseModel>
                {
                    Status = false
                };
                responseMessage = await this._apiHelper.InvokePostAPI<AppVersionModel>(BaseApiURL, AppVersionModel);
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    this.ApiResponse = await ResponseContent<AppVersionResponseModel>.ResponseContentAsync(responseMessage);
                    this._serviceEventArg = ResponseContent<AppVersionResponseModel>.SetResponseResult(this.ApiResponse);
                }
                else
                {
                    // Non-OK codes are handed to ServiceStatus together with this call's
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
                // ServiceEvent is skipped on 401: a re-send that completes raises its own event. A
                // request that threw reports its failure. A subscriber must be attached first, or
                // this line throws from finally.
                if (responseMessage?.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    this.ServiceEvent(this, this._serviceEventArg);
                }
            }
        }

        //// called after token is expired
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            // This handler is async void, so whoever raised the event does not wait for the
            // re-send.
            if (e.Result == 0 && _appVersionModel != null)
            {
                Console.WriteLine("Check_Token_Dashbord_serice : Token Service Call for Prelogin after expier");
                await this.ReServiceCallAsync(_appVersionModel);
            }
        }

        private async Task ReServiceCallAsync(AppVersionModel AppVersionModel)
        {
            await this.PostAppVersion(AppVersionModel, this._callTokenType);
        }
    }
}
