/*
 * Forwards broadcasts carrying the filtered action to the main activity, which refreshes its count
 * and then updates its UI from the received intent.
 */
using Android.App;
using Android.Content;

namespace FenlaNex.Droid
{
    [BroadcastReceiver(Enabled = true)]
    [IntentFilter(new[] { "com.lormelio.fenlanex.MyNotificationBroadcastReceiver" })]
    public class MyNotificationBroadcastReceiver : BroadcastReceiver
    {
        private readonly ActivityMain activityMain;
        /// <summary>
        /// Please do not delete constructor
        /// </summary>
        public MyNotificationBroadcastReceiver() { }


        public MyNotificationBroadcastReceiver(ActivityMain activityMain)
        {
            this.activityMain = activityMain;
        }


        public override void OnReceive(Context context, Intent intent)
        {
            // An instance made with the parameterless constructor has no activity, so it ignores
            // every broadcast.
            if (activityMain != null)
            {
                activityMain.UpdateCount();
                activityMain.UpdateUIOnNotification(intent);
            }
        }
    }
}
