namespace Fenlanex
{
    using System;
    using FenlaNex;

    /// <summary>
    /// Gets the user's token at sign-in through LoginServices and reports the outcome through
    /// OperationEvent (operation 1; result 0 when the token was received and stored).
    /// </summary>
    public class TokenManagerService
    {
        //fields
        private readonly LoginServices _loginServices;
        private readonly OAuth _oAuth;

        //Event
        public event EventHandler<OperationEventArgs> OperationEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public TokenManagerService()
        {
            _oAuth = new OAuth();
            _loginServices = new LoginServices();
            _loginServices.ServiceEvent += LoginServices_ServiceEvent;
        }

        /// <summary>
        /// Requests the user's token with a password grant; the result arrives through
        /// OperationEvent.
        /// </summary>
        /// <param name="userName">The e-mail address.</param>
        /// <param name="password">The password.</param>
        public async void TokenServiceCall(string userName, string password)
        {
            await _loginServices.PostLoginServiceToken(_oAuth.SetLoginTokenParams(userName, password), AppConstant.GETTOKEN);
        }

        private void LoginServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 1, e.Result);
        }
    }
}
