/*
 * Tells listeners that the user must log in again by raising RedirectEvent on a lazily created
 * shared instance, with a fixed expiry message and result 1.
 */
using System;

namespace FenlaNex
{
    public class RedirectLogin
    {
       

        public event EventHandler<OperationEventArgs> RedirectEvent;

        static RedirectLogin instance;
        public static RedirectLogin Instance
        {

            get
            {

                if (instance == null)
                {
                    instance = new RedirectLogin();
                }
                return instance;

            }
        }

        public void RedirectToLogin()
        {

            SetViewModelEventArg("Refresh token expiered", 1);

        }

        private void SetViewModelEventArg( string message, int result)
        {

            var e = new OperationEventArgs
            {
                Message = message,
                Result = result
            };

            // The null-conditional call skips raising when nothing has subscribed, so no exception
            // occurs then.
            RedirectEvent?.Invoke(this, e);

        }

    }
}
