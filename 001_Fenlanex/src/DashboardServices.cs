/*
 * Posts a dashboard model to the sign-in services endpoint, stores the returned dashboard data
 * locally and reports the result through ServiceEvent. After a 200, SetResponseResult fills the
 * event args and SaveSignInData may override them. SaveSignInData writes to DashboardDB only when
 * the server status is true and an authenticated-user part is present. Non-200 statuses go to
 * ServiceStatus.CheckStatusCode. When that ServiceStatus raises OpeartaionEvent with Result 0, the
 * stored model is posted again through PostDashboard.
 */
using FenlaNex;
using Fenlanex;
using FenlaNex.DBoperation;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class DashboardServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Built once per type from the base address and the sign-in services path, not from a
        /// dashboard-specific path.
        /// </summary>
        private static readonly string BaseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.SIGN_IN_SERVICES);
        private int _callTokenType;
        private DashboardModel _dashboardModel;
        private readonly ServiceStatus _serviceStatus;
        public Response<DashboardResponseModel> ApiResponse { get; set; }
        /// <summary>
        /// Local store that receives the dashboard data after a successful sign-in response.
        /// </summary>
        private readonly DashboardDB _dashboardDB;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public DashboardServices()
        {
            _apiHelper = new ApiHelper();
            _dashboardDB = new DashboardDB();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
            _serviceEventArg = new ServiceEventArgs();
        }

        public async Task PostDashboard(DashboardModel dashboardModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _dashboardModel = dashboardModel;
                // Replaced before every post, so a failed call never leaves the last call's data
                // in ApiResponse.
                ApiResponse = new Response<DashboardResponseModel>();
                responseMessage = await _apiHelper.InvokePostAPI<DashboardModel>(BaseApiURL, dashboardModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    // Console trace of a 200 response, written before the body is parsed.
                    Console.WriteLine("Check_Token_Dashbord_serice : Service Call Success Response.");
                    ApiResponse = await ResponseContent<DashboardResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<DashboardResponseModel>.SetResponseResult(ApiResponse);
                    // Runs after SetResponseResult, so its Message and Result win whenever it sets
                    // them.
                    _serviceEventArg = SaveSignInData(_serviceEventArg);
                }
                else
                {
                    // Reached for every status other than 200. For a 401 no event is raised in
                    // finally, and the outcome comes from any resend.
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Any exception replaces the args with the default message and Result 1. The event
                // is raised here only if no response exists; otherwise finally raises it, unless
                // the status was 401.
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
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
        }
        /// <summary>
        /// Updates the passed args from the parsed response. DATA set, server status true and
        /// AuthenticateUserResponse present means save and Result 0. DATA missing or status false,
        /// with a server response present, means Result 1 with the server message. Status true but
        /// no AuthenticateUserResponse leaves the args as they were.
        /// </summary>
        private ServiceEventArgs SaveSignInData(ServiceEventArgs serviceEventArg)
        {
            try
            {
                // DATA is checked before the inner ApiResponse. So when DATA is set but
                // ApiResponse.ApiResponse is null, this throws, and the catch below swallows it.
                if (ApiResponse.DATA != null && ApiResponse.ApiResponse.Status)
                {
                    if (ApiResponse.DATA.AuthenticateUserResponse != null)
                    {
                        _dashboardDB.SaveDashboardData(ApiResponse.DATA);
                        serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                        serviceEventArg.Result = 0;
                    }
                }
                else
                if (ApiResponse.ApiResponse != null)
                {
                    serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                    serviceEventArg.Result = 1;
                }
            }
            catch (Exception)
            {
            }
            return serviceEventArg;
        }
        /// <summary>
        /// Resends only on Result 0 and only when a model has been stored, using the latest model
        /// and token type.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_dashboardModel != null)
                {
                    Console.WriteLine("Check_Token_Dashbord_serice : Token Service Call for Prelogin after expier");
                    await ReServiceCallAsync(_dashboardModel);
                }
            }
        }
        private async Task ReServiceCallAsync(DashboardModel dashboardModel)
        {
            await PostDashboard(dashboardModel, _callTokenType);
        }
    }
}
