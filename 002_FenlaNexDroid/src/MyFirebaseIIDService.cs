/*
 * Firebase messaging service registered for the instance-ID intent; its new-token callback just
 * passes the token to the base class.
 */
using Android.App;
using Firebase.Messaging;

namespace FenlaNex.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseIIDService";

        public override void OnNewToken(string p0)
        {
            base.OnNewToken(p0);
        }

    }
}
