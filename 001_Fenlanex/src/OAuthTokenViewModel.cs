/*
 * Requests an OAuth token over the network and relays the outcome to subscribers of
 * OperationEvent. GetOAuthTokenAsync checks connectivity and then starts GetOAuthServiceCall. That
 * method builds either access-token or refresh-token parameters from the OAuth helper and posts
 * them. The reply comes back through the service's ServiceEvent, whose handler copies ApiResponse
 * into OAuthTokenApiResponse and then raises OperationEvent with operation value 1 and the
 * service's result.
 */
using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class OAuthTokenViewModel
    {
        private readonly OAuth _oAuth;
        private readonly OAuthTokenServices _oAuthTokenServices;
        public event EventHandler<OperationEventArgs> OperationEvent;
        public OAuthTokenResponseModel OAuthTokenApiResponse { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public OAuthTokenViewModel()
        {
            _oAuth = new OAuth();
            _oAuthTokenServices = new OAuthTokenServices();
            // This subscription routes each service reply to the handler below; without it,
            // OperationEvent would fire only for the offline case.
            _oAuthTokenServices.ServiceEvent += OAuthTokenServices_ServiceEvent;
        }

        /// <summary>
        /// OAuthTokenServices_ServiceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OAuthTokenServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // The response is copied before the event is raised, so subscribers that read
            // OAuthTokenApiResponse in their handler see this reply.
            OAuthTokenApiResponse = _oAuthTokenServices.ApiResponse;

            EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 1, e.Result);
        }

        /// <summary>
        /// GetOAuthTokenAsync check internet availability
        /// </summary>
        /// <param name="CallTokenType"></param>
        public void GetOAuthTokenAsync(int CallTokenType)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // The task is handed to Console.WriteLine instead of being awaited, so this method
                // returns while the post is still running; the outcome arrives later through the
                // ServiceEvent handler.
                Console.WriteLine(GetOAuthServiceCall(CallTokenType));
            }
            else
            {
                // Offline requests are reported with operation value 3 and result 1, and no
                // service call is made.
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        /// <summary>
        /// GetOAuthServiceCall
        /// </summary>
        /// <param name="CallTokenType"></param>
        /// <returns></returns>
        private async Task GetOAuthServiceCall(int CallTokenType)
        {
            // Only a value equal to AppConstant.GETTOKEN selects the access-token parameters; any
            // other value falls through to the refresh-token parameters.
            if (CallTokenType == AppConstant.GETTOKEN)
            {
                await _oAuthTokenServices.PostOAuthToken(_oAuth.SetAccessTokenParams(),CallTokenType);
            }
            else
            {
                await _oAuthTokenServices.PostOAuthToken(_oAuth.SetRefreshTokenParams(),CallTokenType);
            }
        }
    }
}
