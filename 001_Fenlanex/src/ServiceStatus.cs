/*
 * Turns a non-200 HTTP response into failure event args, or, on a 401, starts a token refresh
 * instead. For every other code CheckStatusCode sets Result 1 and a message. For a 401 it returns
 * the args untouched and calls GetOAuthToken, which creates an OAuthTokenViewModel, subscribes to
 * it and starts the fetch. When the fetch reports result 0 with a non-empty access token,
 * OpeartaionEvent is raised so the owning service can repeat its request. A null token response or
 * a non-zero result sends the user to login instead.
 */
using System;
using System.Net.Http;
using FenlaNex;

namespace Fenlanex
{
    public class ServiceStatus
    {
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Replaced on each refresh; the two checks below read whichever instance is current.
        /// </summary>
        private OAuthTokenViewModel _viewModelOAuthToken;

        /// <summary>
        ///  ServiceStatus Constructor
        /// </summary>
        public ServiceStatus()
        {
            _apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Mutates and returns the args it was given. For example, a 500 gets an ApiHelper message,
        /// a 204 gets INVALID_USER, both with Result 1, and a 401 gets neither.
        /// </summary>
        public ServiceEventArgs CheckStatusCode(HttpResponseMessage responseMessage, ServiceEventArgs serviceEventArg, int tokenCallingType)
        {
            string message = string.Empty;

            if (responseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                Console.WriteLine("Check_Token_Dashbord_serice : Service Call Unauthorized");
                Console.WriteLine("Check_Token_Dashbord_serice : Refresh Token Service Call");
                //Refershed token for session
                GetOAuthToken(tokenCallingType);
            }
            else
            {
                message = SetStatusCodeMessage(responseMessage);
            }
            // A 401 leaves Message and Result as passed in, so callers can tell the request is
            // being retried.
            if (responseMessage.StatusCode != System.Net.HttpStatusCode.Unauthorized)
            {
                serviceEventArg.Message = message;
                serviceEventArg.Result = 1;
            }
            return serviceEventArg;
        }

        private string SetStatusCodeMessage(HttpResponseMessage responseMessage)
        {
            // NoContent is reported as an invalid user rather than through the general ApiHelper
            // message.
            if (responseMessage.StatusCode == System.Net.HttpStatusCode.NoContent)
            {
                return AppConstant.INVALID_USER;
            }
            return _apiHelper.GetAPIResponseStatusCodeMessage(responseMessage);
        }

        private void GetOAuthToken(int CallTokenType)
        {
            _viewModelOAuthToken = new OAuthTokenViewModel();
            _viewModelOAuthToken.OperationEvent += ViewModelOAuthToken_OperationEvent;
            // The outcome arrives through ViewModelOAuthToken_OperationEvent, not through a return
            // value.
            _viewModelOAuthToken.GetOAuthTokenAsync(CallTokenType);
        }

        /// <summary>
        ///     GetOAuthToken Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModelOAuthToken_OperationEvent(object sender, OperationEventArgs e)
        {
            try
            {
                if (IsNotNullToken(e.Result))
                {
                    // If the token response exists but its access token is empty, nothing follows:
                    // no re-send and no redirect.
                    if (IsTokenAvailable(e.Result))
                    {
                        // Passes 0 as the last argument; the subscribing services re-send only
                        // when the Result they receive is 0.
                        EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent,
                            e.Message, e.Opeartaion, 0);
                    }
                }
                else
                {
                    RedirectLogin.Instance.RedirectToLogin();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failure here ends the retry without telling the
                // caller.
                Console.WriteLine(ex.Message);
            }
        }

        private bool IsTokenAvailable(int result)
        {
            try
            {
                if (result == 0 && _viewModelOAuthToken.OAuthTokenApiResponse != null &&
                    !string.IsNullOrEmpty(_viewModelOAuthToken.OAuthTokenApiResponse.Access_token))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

        private bool IsNotNullToken(int result)
        {
            try
            {
                if (result == 0 && _viewModelOAuthToken.OAuthTokenApiResponse != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

    }
}
