/*
 * Posts a profile model to the customer profile endpoint, parses the reply into ApiResponse,
 * stores the returned profile locally through ProfileDB and reports the outcome via ServiceEvent.
 * Each call records its model and token type so the handler on the ServiceStatus helper can repeat
 * the request. On a 200 reply, SaveProfileData refines the args that SetResponseResult produced.
 * Other statuses go to CheckStatusCode, and an exception gives the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ProfileServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<ProfileResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private readonly ProfileDB _profileDB;
        private int _callTokenType;
        private ProfileModel _profileModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.CUSTOMER_PROFILE_SERVICES;

        public ProfileServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _profileDB = new ProfileDB();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostProfile(ProfileModel profileModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _profileModel = profileModel;

                ApiResponse = new Response<ProfileResponseModel>
                {
                    Status = false
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, profileModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ProfileResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<ProfileResponseModel>.SetResponseResult(ApiResponse);

                    // Runs after the generic result, so the server's own status and message decide
                    // the final Result.
                    _serviceEventArg = SaveProfileData(_serviceEventArg);

                    return;
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);

                    return;
                }
            }
            catch (Exception exception)
            {
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                return;
            }
            finally
            {
                // The event is raised unless the status is 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Saves DATA only when it is non-null and the inner ApiResponse has Status true, then sets
        /// Result 0 with the server message. A non-null inner reply that fails that test gives
        /// Result 1 with its message. A missing inner reply leaves the args as passed in.
        /// </summary>
        private ServiceEventArgs SaveProfileData(ServiceEventArgs serviceEventArg)
        {
            try
            {
                // ApiResponse is dereferenced directly, so a null reply from parsing throws here
                // and the catch below absorbs it, returning the args untouched.
                if (ApiResponse.DATA != null && ApiResponse.ApiResponse?.Status == true)
                {
                    // The save happens before the args are changed. If it throws, the catch
                    // returns the args exactly as SetResponseResult built them.
                    _profileDB.SaveProfileData(ApiResponse.DATA);

                    serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                    serviceEventArg.Result = 0;
                }
                else if (ApiResponse.ApiResponse != null)
                {
                    serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                    serviceEventArg.Result = 1;
                }
            }
            catch (Exception exception)
            {
            }

            return serviceEventArg;
        }

        /// <summary>
        /// With a Result of 0 and a stored model, the profile request is posted again, and the save
        /// step runs again if that call succeeds.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _profileModel != null)
            {
                await ReServiceCallAsync(_profileModel);
            }
        }

        private async Task ReServiceCallAsync(ProfileModel profileModel)
        {
            await PostProfile(profileModel, _callTokenType);
        }
    }
}
