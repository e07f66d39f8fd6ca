/*
 * Handles Firebase push messages: each one posts a system notification, broadcasts an updated
 * count and any lockout change, and reports delivery through ViewModelNotificationStatus. OnCreate
 * loads the shared preferences that OnNewToken and SendNotification use, so both depend on it
 * running first. OnMessageReceived runs its three steps in a fixed order inside one try block, so
 * an exception in an earlier step skips the later ones.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Util;
using Firebase.Messaging;

namespace FenlaNex.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        // Channel id given to every notification built here; nothing in this class creates that
        // channel.
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        string body;
        ISharedPreferences _sharedPreferences;

        public override void OnCreate()
        {
            base.OnCreate();
            // Stays null until this runs, and OnNewToken and SendNotification dereference it.
            _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(this);
        }

        public override void OnNewToken(string p0)
        {
            base.OnNewToken(p0);
            Log.Debug(TAG, "OnNewToken: " + p0);
            // The synced flag is cleared before the token is stored, so the new token is marked as
            // not yet synced.
            _sharedPreferences.Edit().PutBoolean(Constants.PrefIsTokenSynced, false).Apply();
            _sharedPreferences.Edit().PutString(Constants.PrefFCMToken, p0).Apply();
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                Log.Debug(TAG, "From: " + message.From);

                // Data-only messages carry no notification payload, so they get fixed fallback
                // text.
                if (message.GetNotification() != null && message.GetNotification().Body != null)
                {
                    body = message.GetNotification().Body;
                }
                else
                {
                    body = "Fenlanex";
                }
                // Any exception here lands in the catch below, so a failing notification also
                // prevents the lockout broadcast and the delivery report.
                SendNotification(body, message.Data);
                UIUpdateOnNotification(message);
                SetNotificationStatusServiceCallAsync(message.Data);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void SendNotification(string messageBody, IDictionary<string, string> data)
        {
            // Read, increment and write back the stored count: a stored 4 becomes 5, and 5 is both
            // saved and broadcast.
            int currentCount = _sharedPreferences.GetInt(Constants.PrefNotificationCount, 0);
            _sharedPreferences.Edit().PutInt(Constants.PrefNotificationCount, currentCount + 1).Apply();
            UpdateCount(currentCount + 1);
            var intent = new Intent(this, typeof(ActivityMain));
            // With these flags an existing ActivityMain is brought to the top and reused instead
            // of a new instance being stacked.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);

            // Every data pair becomes a string extra, so the activity receives the push payload.
            foreach (var key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }
            // Request code and notification id are the same constant; UpdateCurrent replaces the
            // extras of an existing pending intent, and Notify with the same id replaces the
            // previous notification, so only the latest message is shown.
            var pendingIntent = PendingIntent.GetActivity(this, ActivityMain.NOTIFICATION_ID, intent, PendingIntentFlags.UpdateCurrent);

            var notificationBuilder = new NotificationCompat.Builder(this, CHANNEL_ID)
                          .SetSmallIcon(Resource.Drawable.notificationicon)
                          .SetColorized(true)
                          .SetContentTitle(GetString(Resource.String.app_name))
                          .SetContentText(messageBody)
                          .SetAutoCancel(true)
                          .SetDefaults((int)NotificationDefaults.All)
                          .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(this);
            notificationManager.Notify(ActivityMain.NOTIFICATION_ID, notificationBuilder.Build());
        }

        void UpdateCount(int count)
        {
            // ISLOCKOUT is false here, unlike the lockout broadcasts, and the count travels as a
            // string.
            Intent intent = new Intent("com.lormelio.fenlanex.MyNotificationBroadcastReceiver");
            intent.PutExtra(Constants.NOTIFICATION_COUNT, count.ToString());
            intent.PutExtra(Constants.ISLOCKOUT, false);
            this.SendBroadcast(intent);
        }

        private void UIUpdateOnNotification(RemoteMessage message)
        {
            if (message.Data != null && message.Data.ContainsKey("NotificationTemplateId"))
            {
                // A non-numeric value throws here and reaches the caller's catch, skipping the
                // delivery report.
                int notificationTemplateId = Convert.ToInt32(message.Data["NotificationTemplateId"]);
                if (notificationTemplateId == (int)EnumNotificationType.Lockout_Success) // On Lockout
                {
                    Intent intent = new Intent("com.lormelio.fenlanex.MyNotificationBroadcastReceiver");
                    intent.PutExtra(Constants.ISLOCKOUT, true);
                    intent.PutExtra(Constants.LOCKOUT_STATUS, true);
                    this.SendBroadcast(intent);
                }
                else if (notificationTemplateId == (int)EnumNotificationType.LockoutFail) // Off Lockout
                {
                    Intent intent = new Intent("com.lormelio.fenlanex.MyNotificationBroadcastReceiver");
                    intent.PutExtra(Constants.ISLOCKOUT, true);
                    intent.PutExtra(Constants.LOCKOUT_STATUS, false);
                    this.SendBroadcast(intent);
                }
            }
        }

        private void SetNotificationStatusServiceCallAsync(IDictionary<string, string> data)
        {
            try
            {
                // Builds a one-entry list: NotificationQueueID is set only when the payload has a
                // non-empty NotificationId, Deliver gets local time and Read stays null.
                List<NotificationStatusModel> notificationStatusModelList = new List<NotificationStatusModel>();
                ViewModelNotificationStatus viewModelNotificationStatus = new ViewModelNotificationStatus();

                NotificationStatusModel notificationStatusModel = new NotificationStatusModel();
                if (data.ContainsKey("NotificationId"))
                {
                    var notificationId = data["NotificationId"];
                    System.Console.WriteLine("MyFirebaseMsgServiceNotificationId = " + notificationId);
                    if (!String.IsNullOrEmpty(notificationId))
                    {
                        notificationStatusModel.NotificationQueueID = notificationId;
                    }
                }

                notificationStatusModel.Deliver = System.DateTime.Now;
                notificationStatusModel.Read = null;
                notificationStatusModelList.Add(notificationStatusModel);
                viewModelNotificationStatus.NotificationStatusServiceCall(notificationStatusModelList);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("MyFirebaseMsgServiceError Messaage of Send notification status" + ex.Message);
            }
        }
    }
}
