/*
 * Table name "NotificationStatusDetails" and its five column names: an identifier, creation date,
 * read flag, body and title.
 */
namespace FenlaNex
{
    public static class ConstNotificationStatusDetails
    {
        public const string TableName = "NotificationStatusDetails";
        public const string NotificationID = "notificationid";
        public const string CreateDate = "createdate";
        public const string IsRead = "isread";
        public const string Body = "body";
        public const string Title = "title";
    }
}
